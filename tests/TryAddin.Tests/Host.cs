using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TryAddin.Tests
{
    /// <summary>
    /// The add-in started once, as the host starts it (Globals.ThisAddIn is set once a process),
    /// shared by the in-process tests; and the start run as its own process, for the jobs whose
    /// engine windows print or read standard input.
    /// </summary>
    public static class Host
    {
        public static readonly Word.Application App = new Word.Application();
        public static readonly Ribbon1 Ribbon;
        static int nDocuments;
        static readonly string strDir = Path.GetDirectoryName(typeof(Example.Program).Assembly.Location);

        static Host()
        {
            Ribbon = (Ribbon1)AddIn.Start(typeof(Ribbon1).Assembly, App)[0];
        }

        /// <summary>A new active document holding strText, with the selection nStart..nEnd.</summary>
        public static Word.Document Open(string strText, int nStart = 0, int nEnd = -1)
        {
            Word.Document doc = App.Documents.Open("/tmp/test" + ++nDocuments + ".txt", strText);
            App.Selection.SetRange(nStart, nEnd < 0 ? nStart : nEnd);
            return doc;
        }

        public static string Text
        {
            get { return App.ActiveDocument.Content.Text; }
        }

        /// <summary>Calls a member of Ribbon1 that the ribbon keeps to itself.</summary>
        public static object Call(string strName, params object[] args)
        {
            return typeof(Ribbon1).GetMethod(strName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(Ribbon, args);
        }

        /// <summary>An unmanaged UTF-16 copy of strText, as the engine hands strings over.</summary>
        public static IntPtr Str(string strText)
        {
            return Marshal.StringToHGlobalUni(strText);
        }

        /// <summary>Points the engine at an inf with these settings (null: the shipped one).</summary>
        public static string Inf(int nLidUI, uint nMask)
        {
            string strInf = Path.Combine(Path.GetTempPath(), "orfo-" + nLidUI + "-" + nMask.ToString("X") + ".inf");
            File.WriteAllText(strInf, "LidUI=" + nLidUI + "\nAttachedMask=" + nMask.ToString("X") + "\n");
            Environment.SetEnvironmentVariable("ORFO_INF", strInf);
            return strInf;
        }

        /// <summary>A new Ribbon1 loaded with these settings; its buttons by label.</summary>
        public static Dictionary<string, RibbonButton> Load(int nLidUI, uint nMask)
        {
            Inf(nLidUI, nMask);
            Ribbon1 ribbon = new Ribbon1();
            typeof(Ribbon1).GetMethod("Ribbon1_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ribbon, new object[] { null, null });
            Environment.SetEnvironmentVariable("ORFO_INF", null);
            return Example.Program.Buttons(ribbon).ToDictionary(b => b.Label);
        }

        /// <summary>Runs the start on a document holding strText and returns what it printed.</summary>
        public static string Run(string strText, string strArgs, string strInput = "", string strInf = null)
        {
            string strFile = Path.Combine(Path.GetTempPath(), "orfo-doc.txt");
            File.WriteAllText(strFile, strText);
            ProcessStartInfo info = new ProcessStartInfo("mono", "Example.exe " + strFile + " " + strArgs);
            info.WorkingDirectory = strDir;
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.StandardOutputEncoding = System.Text.Encoding.UTF8;
            if (strInf != null) info.EnvironmentVariables["ORFO_INF"] = strInf;
            using (Process process = Process.Start(info))
            {
                byte[] input = System.Text.Encoding.UTF8.GetBytes(strInput);
                process.StandardInput.BaseStream.Write(input, 0, input.Length);
                process.StandardInput.Close();
                string strOut = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(0, process.ExitCode);
                return strOut;
            }
        }
    }
}
