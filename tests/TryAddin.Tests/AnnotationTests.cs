/*
 * Tests the annotation callbacks against a live Word document. Some run the whole program as a
 * separate process through Host.Run and check what it prints. Others open a document with
 * Host.Open, set a selection or named bookmarks, and call an Annotation member directly, passing
 * unmanaged UTF-16 strings from Host.Str together with their character counts. They then read the
 * text, selection or bookmarks back.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace TryAddin.Tests
{
    /// <summary>AutoSummarize: the engine drives Word through Annotation's callback table.</summary>
    public class AnnotationTests
    {
        [Fact]
        public void AnnotationMarksTheSentencesRichestInFrequentWords()
        {
            // The text has eight sentences. The third holds "кошка" twice and "молоко" twice. It
            // starts at 32 because "Кошка спит. " is 12 characters and "Собака лает громко. " is
            // 20, and its 39 characters end it at 71.
            string strText = "Кошка спит. Собака лает громко. Кошка любит молоко, кошка пьет молоко. Дом стоит.\n" +
                "Погода хорошая. Кошка ловит мышей. Ветер дует. Солнце светит ярко.";
            string strOut = Host.Run(strText, "Annotation -s 3");
            Assert.Contains("-- highlighted 32-71: Кошка любит молоко, кошка пьет молоко.", strOut);
            Assert.Equal(2, strOut.Split('\n').Count(l => l.StartsWith("-- highlighted")));
            Assert.Contains("-- keywords: кошка, молоко, спит", strOut);
            Assert.Contains("-- selection 3-3", strOut);
            Assert.Contains("2 of 8", strOut);
            // A one-sentence text is highlighted whole: 4 + 1 + 12 characters gives 0-17.
            Assert.Contains("-- highlighted 0-17: Одно предложение.", Host.Run("Одно предложение.", "Annotation"));
        }

        /// <summary>
        /// Opens a fresh document and adds bm1, bm2 and so on from consecutive start/end pairs, so
        /// bounds needs an even length.
        /// </summary>
        static Word.Document Marks(string strText, params int[] bounds)
        {
            Word.Document doc = Host.Open(strText);
            for (int i = 0; i < bounds.Length; i += 2)
            {
                object start = bounds[i], end = bounds[i + 1];
                object range = doc.Range(ref start, ref end);
                doc.Bookmarks.Add("bm" + (i / 2 + 1), ref range);
            }
            return doc;
        }

        static int Compare(string strName1, string strName2)
        {
            // Starts at -1 so that a call which never writes the result cannot pass as code 0.
            int nSame = -1;
            Annotation.CmpBookMarks(ref nSame, Host.Str(strName1), strName1.Length, Host.Str(strName2), strName2.Length);
            return nSame;
        }

        [Fact]
        public void CmpBookMarksGivesWordBasicsCodes()
        {
            // Each row is bm1 start, bm1 end, bm2 start, bm2 end and the expected code. 0 is the
            // same range; 1 and 2 are disjoint, with bm1 after or before; 3 and 4 overlap; 5 and 6
            // have one range containing the other; 7 and 8 share a start; 9 and 10 share an end;
            // 11 and 12 touch at one point.
            int[,] cases = {
                { 2, 5, 2, 5, 0 }, { 6, 8, 1, 3, 1 }, { 1, 3, 6, 8, 2 }, { 3, 8, 1, 5, 3 }, { 1, 5, 3, 8, 4 },
                { 1, 8, 3, 5, 5 }, { 3, 5, 1, 8, 6 }, { 1, 8, 1, 5, 7 }, { 1, 5, 1, 8, 8 }, { 1, 8, 3, 8, 9 },
                { 3, 8, 1, 8, 10 }, { 5, 8, 1, 5, 11 }, { 1, 5, 5, 8, 12 } };
            for (int i = 0; i < cases.GetLength(0); i++)
            {
                // Each row gets a new document, so its pair never collides with the previous row's
                // bookmarks.
                Marks("0123456789", cases[i, 0], cases[i, 1], cases[i, 2], cases[i, 3]);
                Assert.Equal(cases[i, 4], Compare("bm1", "bm2"));
            }
            // A name with no bookmark gives 13; this call reuses the last row's document.
            Assert.Equal(13, Compare("bm1", "none"));
        }

        [Fact]
        public void SetStartOfBookMarkMarksOrCollapsesTheStart()
        {
            Word.Document doc = Marks("0123456789", 2, 6);
            // With a second name, bm2 is created collapsed at bm1's start (2..2) and bm1 keeps its
            // end at 6.
            Annotation.SetStartOfBookMark(Host.Str("bm1"), 3, Host.Str("bm2"), 3);
            object index = "bm2";
            Assert.Equal(2, doc.Bookmarks.Item(ref index).Start);
            Assert.Equal(2, doc.Bookmarks.Item(ref index).End);
            index = "bm1";
            Assert.Equal(6, doc.Bookmarks.Item(ref index).End);
            // A null second name with length 0 collapses bm1 itself, so its end drops from 6 to 2.
            Annotation.SetStartOfBookMark(Host.Str("bm1"), 3, IntPtr.Zero, 0);
            Assert.Equal(2, doc.Bookmarks.Item(ref index).End);
        }

        [Fact]
        public void DeleteBookMark1DeletesOnlyTheNamedOne()
        {
            // bm2 (3..4) lies inside bm1 (2..6), so deleting bm1 by name must leave the nested
            // bookmark in place.
            Word.Document doc = Marks("0123456789", 2, 6, 3, 4);
            Annotation.DeleteBookMark1(Host.Str("bm1"), 3);
            Assert.False(doc.Bookmarks.Exists("bm1"));
            Assert.True(doc.Bookmarks.Exists("bm2"));
        }

        [Fact]
        public void AtStartAndAtEndOfDocumentFollowTheSelection()
        {
            int nAt = -1;
            // The selection 0..3 spans all of "abc", touching both the start and the end, so both
            // checks give 1.
            Host.Open("abc", 0, 3);
            Annotation.AtStartOfDocument(ref nAt);
            Assert.Equal(1, nAt);
            Annotation.AtEndOfDocument(ref nAt);
            Assert.Equal(1, nAt);
            // Selection 1..2 touches neither end, so both checks give 0.
            Host.App.Selection.SetRange(1, 2);
            Annotation.AtStartOfDocument(ref nAt);
            Assert.Equal(0, nAt);
            Annotation.AtEndOfDocument(ref nAt);
            Assert.Equal(0, nAt);
        }

        [Fact]
        public void ActivateMakesTheNamedDocumentActive()
        {
            Word.Document first = Host.Open("first");
            object missing = Type.Missing;
            Word.Document second = Host.App.Documents.Add(ref missing, ref missing, ref missing, ref missing);
            // The first document is found by its Name and the second by its window Caption.
            Annotation.Activate(Host.Str(first.Name), first.Name.Length);
            Assert.Same(first, Host.App.ActiveDocument);
            Annotation.Activate(Host.Str(second.ActiveWindow.Caption), second.ActiveWindow.Caption.Length);
            Assert.Same(second, Host.App.ActiveDocument);
        }

        [Fact]
        public void SelectCurWordTrimsTheTrailingSpacesEvenOfAWordOfSpaces()
        {
            // With the caret at 1 inside "кот", the two spaces after the word are left out of the
            // selection.
            Host.Open("кот  и", 1);
            Annotation.SelectCurWord();
            Assert.Equal("кот", Host.App.Selection.Text);
            // Caret 1 lies in a word made only of spaces, and trimming it leaves the selection
            // ending at 0.
            Host.Open("  кот", 1);
            Annotation.SelectCurWord();
            Assert.Equal(0, Host.App.Selection.End);
        }

        static void FindPattern(string strTemplate)
        {
            Annotation.FindPattern(Host.Str(strTemplate), strTemplate.Length, 0, 0);
        }

        [Fact]
        public void FindPatternUsesWildcardsForATemplateStartingWithThem()
        {
            Host.Open("застолье и стол");
            FindPattern("<стол");
            // "<" anchors the match to a word start, so it lands on the standalone word at 11
            // rather than inside "застолье".
            Assert.Equal(11, Host.App.Selection.Start);
            // The previous search left the selection at 11; moving back to 0 lets the next search
            // reach the earlier match.
            Host.App.Selection.SetRange(0, 0);
            FindPattern("[сш]тол");
            Assert.True(Host.App.Selection.Find.Found);
            // A bracket class also switches wildcards on and matches inside "застолье" at offset
            // 2.
            Assert.Equal(2, Host.App.Selection.Start);
        }

        static void Replace(int nMask, int nFlags)
        {
            Annotation.EditReplace(Host.Str("кот"), 3, Host.Str("пёс"), 3, nMask, nFlags);
        }

        [Fact]
        public void EditReplaceNeedsTheModeBitInBothMaskAndFlags()
        {
            Host.Open("кот и кот");
            // Bit 512 is in the mask but not in the flags, so nothing is replaced.
            Replace(1 | 512, 0);
            Assert.Equal("кот и кот", Host.Text);
            // With 512 set in both, replacement happens; 1024 masked but cleared limits it to the
            // first match.
            Replace(1 | 512 | 1024, 512);
            Assert.Equal("пёс и кот", Host.Text);
            Host.Open("кот и кот");
            // With 1024 also set in both, every match is replaced.
            Replace(1 | 512 | 1024, 512 | 1024);
            Assert.Equal("пёс и пёс", Host.Text);
        }

        [Fact]
        public void FileCloseSavesForZeroAndDiscardsForTwo()
        {
            Word.Document doc = Host.Open("text");
            doc.Saved = false;
            // Mode 2 closes without saving: Saved stays false and the document stops being the
            // active one.
            Annotation.FileClose(2);
            Assert.False(doc.Saved);
            Assert.NotSame(doc, Host.App.ActiveDocument);
            doc = Host.Open("text");
            doc.Saved = false;
            // Mode 0 saves before closing, so Saved turns true.
            Annotation.FileClose(0);
            Assert.True(doc.Saved);
        }

        [Fact]
        public void SelectionTextDropsTheTerminatorWhenTheBufferIsFull()
        {
            Host.Open("абвгд", 0, 5);
            // 40 bytes hold 20 UTF-16 characters; "xxxx" plus a terminator is written first so
            // that a missing terminator shows up.
            IntPtr lpBuf = Marshal.AllocHGlobal(40);
            Marshal.Copy(new char[] { 'x', 'x', 'x', 'x', '\0' }, 0, lpBuf, 5);
            // With room for 3 characters, only "абв" is copied and no terminator is written, so
            // the read string ends with the fourth prefilled 'x'.
            Annotation.SelectionText(lpBuf, 3);
            Assert.Equal("абвx", Marshal.PtrToStringUni(lpBuf));
            // With room for 10, all five letters and a terminator fit.
            Annotation.SelectionText(lpBuf, 10);
            Assert.Equal("абвгд", Marshal.PtrToStringUni(lpBuf));
        }
    }
}
