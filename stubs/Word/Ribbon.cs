// Stand-in for VSTO 3's AddIn and Ribbon types, for running the add-in on Linux; not Microsoft's
// code. AddIn.Start plays the host: it loads the add-in and its ribbons; PerformClick clicks.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools.Ribbon
{
    public enum RibbonControlIdType { Custom, Office }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
    }

    /// <summary>
    /// Both event-argument classes are empty in this stub, unlike VSTO's, which expose the ribbon
    /// UI and the control that raised the event.
    /// </summary>
    public class RibbonUIEventArgs : EventArgs { }
    public class RibbonControlEventArgs : EventArgs { }

    public sealed class RibbonPosition
    {
        RibbonPosition(string officeId) => OfficeId = officeId;
        public string OfficeId { get; }
        public static RibbonPosition AfterOfficeId(string officeId) => new RibbonPosition(officeId);
    }

    public class RibbonControl
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public bool Visible { get; set; } = true;
        public string Description { get; set; }
        public string ScreenTip { get; set; }
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public class RibbonTab : RibbonControl
    {
        public RibbonControlId ControlId { get; } = new RibbonControlId();
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonControl
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonButtonGroup : RibbonControl
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonButton : RibbonControl
    {
        public System.Drawing.Image Image { get; set; }
        public string ImageName { get; set; }
        public bool ShowImage { get; set; }
        public bool ShowLabel { get; set; } = true;
        public RibbonPosition Position { get; set; }
        public event EventHandler<RibbonControlEventArgs> Click;

        // Host side: clicks the button.
        public void PerformClick() => Click?.Invoke(this, new RibbonControlEventArgs());
    }

    public class OfficeRibbon : Component
    {
        public string Name { get; set; }
        public string RibbonType { get; set; }
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public event EventHandler<RibbonUIEventArgs> Load;
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
        internal void RaiseLoad() => Load?.Invoke(this, new RibbonUIEventArgs());
    }

    // The ribbons that AddIn.Start loaded.
    public class RibbonReadOnlyCollection
    {
        public T GetRibbon<T>() where T : OfficeRibbon { return AddIn.Ribbons.OfType<T>().FirstOrDefault(); }
    }
}

namespace Microsoft.Office.Tools
{
    public abstract class AddIn
    {
        internal static List<OfficeRibbon> Ribbons = new List<OfficeRibbon>();
        readonly IServiceProvider services;

        protected AddIn(IServiceProvider RuntimeCallback) => services = RuntimeCallback;

        public virtual void Initialize() { }

        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            object item = services?.GetService(type);
            if (item == null) throw new InvalidOperationException("The host has no " + type + ".");
            return (T)item;
        }

        // Host side: creates the assembly's AddIn subclass with a service provider that hands out
        // application, initializes it, then creates its ribbons and raises their Load.
        public static IList<OfficeRibbon> Start(Assembly addInAssembly, object application)
        {
            Type[] types;
            try { types = addInAssembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            Type addInType = types.FirstOrDefault(t => !t.IsAbstract && typeof(AddIn).IsAssignableFrom(t))
                ?? throw new InvalidOperationException("No AddIn in " + addInAssembly.GetName().Name + ".");
            var addIn = (AddIn)Create(addInType, new Host(application));
            addIn.Initialize();
            Ribbons = types.Where(t => !t.IsAbstract && typeof(OfficeRibbon).IsAssignableFrom(t))
                .Select(t => (OfficeRibbon)Create(t)).ToList();
            foreach (var ribbon in Ribbons) ribbon.RaiseLoad();
            return Ribbons.AsReadOnly();
        }

        // Creates an instance through a public or non-public constructor, rethrowing what it throws.
        static object Create(Type type, params object[] args)
        {
            try
            {
                return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        sealed class Host : IServiceProvider
        {
            readonly object application;
            public Host(object application) => this.application = application;
            public object GetService(Type serviceType) => serviceType.IsInstanceOfType(application) ? application : null;
        }
    }
}
