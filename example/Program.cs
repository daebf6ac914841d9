// The start: does what Word does for the add-in. It opens a UTF-8 text file as the active
// document, loads the add-in as VSTO would, prints the ribbon's buttons, clicks the button named
// by its label and prints the document afterwards.
//   Example.exe FILE [BUTTON] [-s START] [-e END] [-l LANGUAGE]
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Word = Microsoft.Office.Interop.Word;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Without a byte-order mark, so the first printed line starts with the text itself.
            Console.OutputEncoding = new UTF8Encoding(false);
            string strFile = null, strButton = null;
            // An nEnd of -1 means no -e was given, and the selection becomes a caret at nStart;
            // 1049 is wdRussian in the enum the document uses.
            int nStart = 0, nEnd = -1, nLang = 1049;
            for (int i = 0; i < args.Length; i++)
            {
                // Any non-flag argument after the file replaces strButton, so for "a.txt Save
                // Open" only Open is clicked. A flag given last with no value, or a non-numeric
                // value, throws instead of returning 2.
                if (args[i] == "-s") nStart = int.Parse(args[++i]);
                else if (args[i] == "-e") nEnd = int.Parse(args[++i]);
                else if (args[i] == "-l") nLang = int.Parse(args[++i]);
                else if (strFile == null) strFile = args[i];
                else strButton = args[i];
            }
            if (strFile == null)
            {
                Console.Error.WriteLine("usage: Example.exe FILE [BUTTON] [-s START] [-e END] [-l LANGUAGE]");
                return 2;
            }

            // Offsets given by -s and -e count each line break as the single char '\r', as the
            // document stores it: "ab\r\ncd" becomes "ab\rcd", where offset 3 is just before 'c'.
            string strText = File.ReadAllText(strFile, Encoding.UTF8).Replace("\r\n", "\r").Replace('\n', '\r');
            Word.Application app = new Word.Application();
            Word.Document doc = app.Documents.Open(Path.GetFullPath(strFile), strText);
            // This must come after Open, since app.Selection is null until a document is active.
            // Offsets beyond the text are clamped to its ends.
            app.Selection.SetRange(nStart, nEnd < 0 ? nStart : nEnd);
            // Set before AddIn.Start so the ribbons' Load handlers already see the chosen
            // language.
            app.Selection.LanguageID = (Word.WdLanguageID)nLang;

            RibbonButton btnClick = null;
            foreach (OfficeRibbon ribbon in AddIn.Start(Assembly.Load("TryAddin"), app))
            {
                foreach (RibbonButton button in Buttons(ribbon))
                {
                    Console.WriteLine("{0,-15} {1,-7} {2}", button.Label, button.Visible ? "shown" : "hidden", button.ScreenTip);
                    // If two buttons share the label, the later one in ribbon order is the one
                    // clicked.
                    if (button.Label == strButton) btnClick = button;
                }
            }
            if (strButton != null)
            {
                if (btnClick == null)
                {
                    Console.Error.WriteLine("no button " + strButton);
                    return 2;
                }
                Console.WriteLine("-- click " + strButton);
                // Click handlers run synchronously on this thread; an exception they throw is not
                // caught and ends Main.
                btnClick.PerformClick();
            }
            PrintDocument(app, doc);
            return 0;
        }

        /// <summary>
        /// Every button of the ribbon, in the order of its tabs, groups and button groups.
        /// </summary>
        public static IEnumerable<RibbonButton> Buttons(OfficeRibbon ribbon)
        {
            foreach (RibbonTab tab in ribbon.Tabs)
                foreach (RibbonGroup group in tab.Groups)
                    foreach (RibbonControl control in group.Items)
                    {
                        if (control is RibbonButton) yield return (RibbonButton)control;
                        if (control is RibbonButtonGroup)
                            foreach (RibbonControl item in ((RibbonButtonGroup)control).Items)
                                if (item is RibbonButton) yield return (RibbonButton)item;
                    }
        }

        private static void PrintDocument(Word.Application app, Word.Document doc)
        {
            object start = 0;
            object end = doc.Content.End;
            string strText = doc.Range(ref start, ref end).Text;
            Console.WriteLine("-- document");
            Console.WriteLine(strText.Replace('\r', '\n').Replace((char)31, '¬'));
            Console.WriteLine("-- selection {0}-{1}", app.Selection.Start, app.Selection.End);
            int nRun = -1;
            // The loop runs one past the end so that a highlight reaching the last char is still
            // printed. For "abc" with "bc" highlighted, the run opens at i = 1 and closes at i =
            // 3, printing "1-3: bc".
            for (int i = 0; i <= strText.Length; i++)
            {
                start = i;
                end = i + 1;
                // The range covers one char, and its getter reads the highlight of that char.
                bool bMarked = i < strText.Length && doc.Range(ref start, ref end).HighlightColorIndex != Word.WdColorIndex.wdNoHighlight;
                if (bMarked && nRun < 0) nRun = i;
                if (!bMarked && nRun >= 0)
                {
                    // Only the printed text is trimmed; the offsets still include any spaces or
                    // paragraph marks inside the run.
                    Console.WriteLine("-- highlighted {0}-{1}: {2}", nRun, i, strText.Substring(nRun, i - nRun).Trim());
                    nRun = -1;
                }
            }
            // Read through dynamic because Dialog declares neither Title nor KeyWords; both are
            // resolved on the concrete dialog at run time.
            dynamic dlg = app.Dialogs[Word.WdWordDialog.wdDialogFileSummaryInfo];
            Console.WriteLine("-- status bar: " + app.StatusBar);
            Console.WriteLine("-- title: " + dlg.Title);
            Console.WriteLine("-- keywords: " + dlg.KeyWords);
        }
    }
}
