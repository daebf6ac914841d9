/*
 * Tests the find and replace paths. Whole runs through Host.Run feed the template and the
 * replacement on standard input and check the printed hits. The service commands reach the private
 * ORFO_ServiceCallBack by reflection and share saved-selection state: PreserveSelection stores the
 * range that RestoreSelection later puts back and that limits a forward ORFO_CallBackFind.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

namespace TryAddin.Tests
{
    /// <summary>Find and Find/Replace all forms: the engine's dialog and the three callbacks.</summary>
    public class FindTests
    {
        /// <summary>
        /// "стол" sits at 4-8, "стола" at 18-23 and "Столом" at 35-41, after the line break at 34.
        /// "застолье" contains the stem but is not a form of the word.
        /// </summary>
        const string Text = "Мой стол новый. У стола три ножки.\nСтолом служил ящик, а застолье шло.";

        [Fact]
        public void FindListsEveryFormOfTheWordAndRestoresTheSelection()
        {
            string strOut = Host.Run(Text, "Find -s 2", "стол\n");
            Assert.Contains("found \"стол\" at 4-8\nfound \"стола\" at 18-23\nfound \"Столом\" at 35-41\n3 found.", strOut);
            Assert.Contains("-- selection 2-2", strOut);
            // Only a wildcard template reaches "застолье".
            Assert.Contains("found \"застолье\"", Host.Run(Text, "Find", "<застол*\n"));
            Assert.Contains("Nothing to find.", Host.Run(Text, "Find", "\n"));
        }

        [Fact]
        public void ReplaceReplacesEveryFormKeepingEndingAndCase()
        {
            string strOut = Host.Run(Text, "Replace", "стол\nшкаф\n");
            // The endings "а" and "ом" and the capital of "Столом" carry over to the new word,
            // while "застолье" stays as it is.
            Assert.Contains("Мой шкаф новый. У шкафа три ножки.\nШкафом служил ящик, а застолье шло.\n", strOut);
            Assert.Contains("3 replaced.", strOut);
        }

        [Fact]
        public void FindInsideASelectionStopsAtItsEnd()
        {
            // The selection 10..34 holds only "стола": "стол" starts before it and "Столом" at 35
            // lies past its end.
            string strOut = Host.Run(Text, "Find -s 10 -e 34", "стол\n");
            Assert.Contains("found \"стола\" at 18-23\n1 found.", strOut);
        }

        static int Service(int nCommand, IntPtr lpStr = default(IntPtr), int nLength = 0)
        {
            // Reflection writes the by-ref result back into args[1], so it is read from the array;
            // -1 marks a result that was never written.
            object[] args = { nCommand, -1, lpStr, nLength };
            Host.Call("ORFO_ServiceCallBack", args);
            return (int)args[1];
        }

        [Fact]
        public void ServiceCallBackAnswersEachCommand()
        {
            Host.Open("Один два три", 5, 8);
            Assert.Equal(0, Service(Ribbon1.IsBeginningOfDocument));
            Assert.Equal(0, Service(Ribbon1.IsEndOfDocument));
            Service(Ribbon1.PreserveSelection);
            Service(Ribbon1.GoToEndOfDocument);
            Assert.Equal(1, Service(Ribbon1.IsEndOfDocument));
            Service(Ribbon1.GoToBeginningOfDocument);
            Assert.Equal(1, Service(Ribbon1.IsBeginningOfDocument));
            Service(Ribbon1.RestoreSelection);
            Assert.Equal(5, Host.App.Selection.Start);
            Assert.Equal(8, Host.App.Selection.End);

            IntPtr lpBuf = Marshal.AllocHGlobal(20);
            // The length counts buffer characters including the terminator, so 3 leaves room for
            // "дв" and the call returns 2.
            Assert.Equal(2, Service(Ribbon1.RetriveSelection, lpBuf, 3));
            Assert.Equal("дв", Marshal.PtrToStringUni(lpBuf));
            Assert.Equal(3, Service(Ribbon1.RetriveSelection, lpBuf, 10));
            Assert.Equal("два", Marshal.PtrToStringUni(lpBuf));
            // Only the first 4 characters are inserted, so "!" is dropped and the selection ends
            // at 5 + 4 = 9.
            Service(Ribbon1.ReplaceSelection, Host.Str("пять!"), 4);
            Assert.Equal("Один пять три", Host.Text);
            Assert.Equal(9, Host.App.Selection.End);
        }

        static int Find(string strTemplate, uint bForward, ref int nStart, ref int nEnd)
        {
            int nRetCode = -1;
            IntPtr lpFound = Marshal.AllocHGlobal(200);
            Ribbon1.ORFO_CallBackFind(Host.Str(strTemplate), strTemplate.Length, lpFound, ref nRetCode, bForward, ref nStart, ref nEnd);
            return nRetCode;
        }

        [Fact]
        public void CallBackFindWidensABackwardHitToItsWordAndStopsAtTheSelectionEnd()
        {
            Host.Open("стол и столы и стул", 19);
            Service(Ribbon1.PreserveSelection);
            int nStart = -1, nEnd = -1;
            // Searching backward from the caret at 19, the hit is reported as the whole word
            // "столы", 7-12.
            Assert.Equal(Ribbon1.WORD_FOUND, Find("<стол*", 0, ref nStart, ref nEnd));
            Assert.Equal(7, nStart);
            Assert.Equal(12, nEnd);

            Host.Open("стол и стул, стол", 0, 11);
            Service(Ribbon1.PreserveSelection);
            Host.App.Selection.SetRange(0, 0);
            // The preserved selection ends at 11, so the "стол" at 13 is not reported; the result
            // is SELECTION_FINISHED with the caret left at 1.
            Assert.Equal(Ribbon1.SELECTION_FINISHED, Find("<стол*", 1, ref nStart, ref nEnd));
            Assert.Equal(1, Host.App.Selection.Start);
            Assert.Equal(1, Host.App.Selection.End);
        }

        [Fact]
        public void OnlyBracketAngleAndStarSwitchOnWildcards()
        {
            Assert.True(Ribbon1.IsSearchWildCard("<стол"));
            Assert.True(Ribbon1.IsSearchWildCard("[сш]тол"));
            Assert.True(Ribbon1.IsSearchWildCard("стол*"));
            // "?" alone does not switch wildcards on.
            Assert.False(Ribbon1.IsSearchWildCard("сто?"));
        }
    }
}
