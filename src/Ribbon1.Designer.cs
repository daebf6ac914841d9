using System;
using System.Drawing;

namespace TryAddin
{
    partial class Ribbon1 : Microsoft.Office.Tools.Ribbon.OfficeRibbon
    {

       [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "GetAttachedMask", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
       public static extern uint GetAttachedMask();
        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "GetLidUIFromInf", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint GetLidUIFromInf();
        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "RunOrfoSetup", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint RunOrfoSetup();
        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "RunHeritage", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint RunHeritage(char[] Word, int nLength);
        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "ShowAboutDialog", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint ShowAboutDialog();
        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "ShowEndOfSomethingDialog", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint ShowEndOfSomethingDialog(int nDialogCode);

        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "RunParadigmDialog", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint RunParadigmDialog(char[] wszWord, int nLength, ushort nLidWord, ushort nLidUI);

        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "UserManual", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint UserManual();
        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "OrfoGram", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint OrfoGram();
        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "ShowCompleteHelp", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint ShowCompleteHelp();

        //Hyphenation dialog functions
        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "PrepareHyphenator", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint PrepareHyphenator(ushort wLanguageID, uint bPrepare);





        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "HyphenateWord", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint HyphenateWord(
        char[] wszWord,
        int nArrayLength, ref int pnRetStrLen);

        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "UnHyphenatePrepare", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint UnHyphenatePrepare(ushort wLanguageID);

        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "UnHyphenateWord", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint UnHyphenateWord(
        char[] wszWord,
        int nArrayLength, int nSymbol);

        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "OrfoFind", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint OrfoFind(IntPtr pnCallBack, IntPtr pnCallBackSelector, IntPtr pnService);
        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "OrfoFindReplace", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint OrfoFindReplace(IntPtr pnCallBack, IntPtr pnCallBackSelector, IntPtr pnService);
        public const int DIALOG_END_OF_DOCUMENT = 1;
        public const int DIALOG_END_OF_SELECTION = 2;
        public const int DIALOG_END_OF_ALL = 3;
        public const int DIALOG_USER_BREAK = 4;

        public const int DIALOG_END_OF_DOCUMENT_UNHY = 5;
        public const int DIALOG_END_OF_SELECTION_UNHY = 6;
        public const int DIALOG_END_OF_ALL_UNHY = 7;
        public const int DIALOG_USER_BREAK_UNHY = 8;

        public const int WORD_FOUND = 0;
        public const int WORD_NOTFOUND = 1;
        public const int SELECTION_FINISHED = 2;
//Service parameters:
        public const int IsBeginningOfDocument = 0;
        public const int IsEndOfDocument = 1;
        public const int GoToBeginningOfDocument = 2;
        public const int GoToEndOfDocument = 3;
        public const int PreserveSelection = 4;
        public const int RestoreSelection = 5;
        
        public const int ReplaceSelection = 8;
        public const int RetriveSelection = 9;
        private static int SelStart;
        private static int SelEnd;
        private static bool SelWas;



        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "FindByTemplate", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint FindByTemplate(
byte[] szTemplate,
byte[] szWordFound, ref int pnSelStart, ref int pnSelEnd, uint bForward);

        // Вызвать модуль режима "Авторефератор"
        [System.Runtime.InteropServices.DllImport("OrfoCalls.dll", EntryPoint = "Annotation", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern uint Annotation(IntPtr[] pFunctionsArray, int nFunctionsCount);

        private Annotation oAnnotation;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ribbon1));
            this.Orfo2010 = new Microsoft.Office.Tools.Ribbon.RibbonTab();
            this.group1 = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.buttonGroup1 = new Microsoft.Office.Tools.Ribbon.RibbonButtonGroup();
            this.btnOrfoSetup = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnWordForms = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnHeritage = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnAnnotation = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnHyphenation = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnUnHyphenation = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnFind = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnReplace = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnManual = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnTutorial = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnHelp = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnAbout = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.Orfo2010.SuspendLayout();
            this.group1.SuspendLayout();
            this.buttonGroup1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Orfo2010
            // 
            this.Orfo2010.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.Orfo2010.Groups.Add(this.group1);
            this.Orfo2010.Label = "TabAddIns";
            this.Orfo2010.Name = "Orfo2010";
            // 
            // group1
            // 
            this.group1.Items.Add(this.buttonGroup1);
            this.group1.Name = "group1";
            // 
            // buttonGroup1
            // 
            this.buttonGroup1.Items.Add(this.btnOrfoSetup);
            this.buttonGroup1.Items.Add(this.btnWordForms);
            this.buttonGroup1.Items.Add(this.btnHeritage);
            this.buttonGroup1.Items.Add(this.btnAnnotation);
            this.buttonGroup1.Items.Add(this.btnHyphenation);
            this.buttonGroup1.Items.Add(this.btnUnHyphenation);
            this.buttonGroup1.Items.Add(this.btnFind);
            this.buttonGroup1.Items.Add(this.btnReplace);
            this.buttonGroup1.Items.Add(this.btnManual);
            this.buttonGroup1.Items.Add(this.btnTutorial);
            this.buttonGroup1.Items.Add(this.btnHelp);
            this.buttonGroup1.Items.Add(this.btnAbout);
            this.buttonGroup1.Name = "buttonGroup1";
            // 
            // btnOrfoSetup
            // 
            this.btnOrfoSetup.Image = ((System.Drawing.Image)(resources.GetObject("btnOrfoSetup.Image")));
            this.btnOrfoSetup.ImageName = "OrfoSetup";
            this.btnOrfoSetup.Label = "OrfoSetup";
            this.btnOrfoSetup.Name = "btnOrfoSetup";
            this.btnOrfoSetup.ScreenTip = "ORFO Setup";
            this.btnOrfoSetup.ShowImage = true;
            this.btnOrfoSetup.ShowLabel = false;
            this.btnOrfoSetup.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.OrfoSetup_Click);
            // 
            // btnWordForms
            // 
            this.btnWordForms.Image = ((System.Drawing.Image)(resources.GetObject("btnWordForms.Image")));
            this.btnWordForms.Label = "WordForms";
            this.btnWordForms.Name = "btnWordForms";
            this.btnWordForms.ScreenTip = "Word Forms";
            this.btnWordForms.ShowImage = true;
            this.btnWordForms.ShowLabel = false;
            this.btnWordForms.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnWordForms_Click);
            // 
            // btnHeritage
            // 
            this.btnHeritage.Description = "Russian Collection";
            this.btnHeritage.Image = ((System.Drawing.Image)(resources.GetObject("btnHeritage.Image")));
            this.btnHeritage.Label = "Heritage";
            this.btnHeritage.Name = "btnHeritage";
            this.btnHeritage.Position = Microsoft.Office.Tools.Ribbon.RibbonPosition.AfterOfficeId("OrfoSetup");
            this.btnHeritage.ScreenTip = "Russian Collection";
            this.btnHeritage.ShowImage = true;
            this.btnHeritage.ShowLabel = false;
            this.btnHeritage.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnHeritage_Click);
            // 
            // btnAnnotation
            // 
            this.btnAnnotation.Image = ((System.Drawing.Image)(resources.GetObject("btnAnnotation.Image")));
            this.btnAnnotation.Label = "Annotation";
            this.btnAnnotation.Name = "btnAnnotation";
            this.btnAnnotation.ScreenTip = "AutoSummarize";
            this.btnAnnotation.ShowImage = true;
            this.btnAnnotation.ShowLabel = false;
            this.btnAnnotation.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnAnnotation_Click);
            // 
            // btnHyphenation
            // 
            this.btnHyphenation.Image = ((System.Drawing.Image)(resources.GetObject("btnHyphenation.Image")));
            this.btnHyphenation.Label = "Hyphenation";
            this.btnHyphenation.Name = "btnHyphenation";
            this.btnHyphenation.ScreenTip = "Hyphenation";
            this.btnHyphenation.ShowImage = true;
            this.btnHyphenation.ShowLabel = false;
            this.btnHyphenation.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnHyphenation_Click);
            // 
            // btnUnHyphenation
            // 
            this.btnUnHyphenation.Image = ((System.Drawing.Image)(resources.GetObject("btnUnHyphenation.Image")));
            this.btnUnHyphenation.Label = "UnHyphenation";
            this.btnUnHyphenation.Name = "btnUnHyphenation";
            this.btnUnHyphenation.ScreenTip = "UnHyphenation";
            this.btnUnHyphenation.ShowImage = true;
            this.btnUnHyphenation.ShowLabel = false;
            this.btnUnHyphenation.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnUnHyphenation_Click);
            // 
            // btnFind
            // 
            this.btnFind.Image = ((System.Drawing.Image)(resources.GetObject("btnFind.Image")));
            this.btnFind.Label = "Find";
            this.btnFind.Name = "btnFind";
            this.btnFind.ScreenTip = "Find all forms";
            this.btnFind.ShowImage = true;
            this.btnFind.ShowLabel = false;
            this.btnFind.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnFind_Click);
            // 
            // btnReplace
            // 
            this.btnReplace.Image = ((System.Drawing.Image)(resources.GetObject("btnReplace.Image")));
            this.btnReplace.Label = "Replace";
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.ScreenTip = "Find/Replace all forms";
            this.btnReplace.ShowImage = true;
            this.btnReplace.ShowLabel = false;
            this.btnReplace.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnReplace_Click);
            // 
            // btnManual
            // 
            this.btnManual.Image = ((System.Drawing.Image)(resources.GetObject("btnManual.Image")));
            this.btnManual.Label = "Manual";
            this.btnManual.Name = "btnManual";
            this.btnManual.ScreenTip = "Manual";
            this.btnManual.ShowImage = true;
            this.btnManual.ShowLabel = false;
            this.btnManual.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnManual_Click);
            // 
            // btnTutorial
            // 
            this.btnTutorial.Image = ((System.Drawing.Image)(resources.GetObject("btnTutorial.Image")));
            this.btnTutorial.Label = "Tutorial";
            this.btnTutorial.Name = "btnTutorial";
            this.btnTutorial.ScreenTip = "Grammar Handbook";
            this.btnTutorial.ShowImage = true;
            this.btnTutorial.ShowLabel = false;
            this.btnTutorial.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnTutorial_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
            this.btnHelp.Label = "Help";
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.ScreenTip = "ORFO User\'s Guide";
            this.btnHelp.ShowImage = true;
            this.btnHelp.ShowLabel = false;
            this.btnHelp.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnHelp_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
            this.btnAbout.Label = "About";
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.ScreenTip = "About ORFO";
            this.btnAbout.ShowImage = true;
            this.btnAbout.ShowLabel = false;
            this.btnAbout.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnAbout_Click);
            // 
            // Ribbon1
            // 
            this.Name = "Ribbon1";
            this.RibbonType = "Microsoft.Word.Document";
            this.Tabs.Add(this.Orfo2010);
            this.Load += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs>(this.Ribbon1_Load);
            this.Orfo2010.ResumeLayout(false);
            this.Orfo2010.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.buttonGroup1.ResumeLayout(false);
            this.buttonGroup1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab Orfo2010;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnHeritage;
        internal Microsoft.Office.Tools.Ribbon.RibbonButtonGroup buttonGroup1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnOrfoSetup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAnnotation;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnWordForms;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnHyphenation;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnUnHyphenation;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnFind;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnReplace;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnManual;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnTutorial;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnHelp;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAbout;
    }
}
