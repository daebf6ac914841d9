/*
 * Tests the ribbon. Whole runs through Host.Run check the shown buttons and which engine window
 * each button opens. Host.Load builds a fresh Ribbon1 from a generated inf to check which buttons
 * a mask shows and which language the tips take. Reflection calls reach the private helpers that
 * pick the word and language handed to the engine.
 */
using System;
using System.Linq;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace TryAddin.Tests
{
    /// <summary>The ribbon's load, word forms, the Russian collection and the engine's windows.</summary>
    public class RibbonTests
    {
        [Fact]
        public void StartShowsTheTwelveButtonsWithRussianTips()
        {
            string strOut = Host.Run("Текст.", "");
            // With the shipped settings every button is shown, giving twelve lines that carry "
            // shown ".
            Assert.Equal(12, strOut.Split('\n').Count(l => l.Contains(" shown ")));
            Assert.Contains("OrfoSetup       shown   Настройка ОРФО", strOut);
            Assert.Contains("About           shown   О программе", strOut);
        }

        [Fact]
        public void EachMaskBitShowsItsButtonsAndAboutIsAlwaysShown()
        {
            // Each mask bit is paired with the labels of the buttons it shows, in ribbon order.
            var bits = new[] {
                Tuple.Create(0x1000000u, "OrfoSetup"), Tuple.Create(0x2000000u, "Heritage"),
                Tuple.Create(0x8000000u, "WordForms"), Tuple.Create(0x800000u, "Annotation"),
                Tuple.Create(0x40000000u, "Hyphenation UnHyphenation"), Tuple.Create(0x200000u, "Find Replace"),
                Tuple.Create(0x4000000u, "Manual"), Tuple.Create(0x10000000u, "Tutorial"), Tuple.Create(0x100000u, "Help") };
            foreach (var bit in bits)
            {
                var buttons = Host.Load(1049, bit.Item1);
                // With only this bit set, just its buttons and About are visible.
                Assert.Equal(bit.Item2 + " About", string.Join(" ", buttons.Values.Where(b => b.Visible).Select(b => b.Label)));
                buttons = Host.Load(1049, ~bit.Item1);
                // With every other bit set, all eleven non-About buttons except this bit's are
                // visible.
                Assert.Equal(11 - bit.Item2.Split(' ').Length, buttons.Values.Count(b => b.Visible && b.Label != "About"));
            }
        }

        [Fact]
        public void TipsFollowTheInterfaceLanguage()
        {
            Assert.Equal("Формы слова", Host.Load(1049, 0)["WordForms"].ScreenTip);
            // 1031 and 1033 get their own tips; 1058 gets the English one.
            Assert.Equal("Wortformen", Host.Load(1031, 0)["WordForms"].ScreenTip);
            Assert.Equal("Word Forms", Host.Load(1033, 0)["WordForms"].ScreenTip);
            Assert.Equal("Word Forms", Host.Load(1058, 0)["WordForms"].ScreenTip);
        }

        [Fact]
        public void InternalErrorMessageFollowsTheInterfaceLanguage()
        {
            string[] expected = { "Внутренняя ошибка!", "Internes Fehler!", "Internal Error!" };
            // 1036 has no message of its own and gets the English one.
            int[] lids = { 1049, 1031, 1036 };
            for (int i = 0; i < lids.Length; i++)
            {
                Host.Inf(lids[i], 0);
                Assert.Equal(expected[i], Host.Call("GetInternalErrorMessage"));
            }
            // Host.Inf left ORFO_INF set in this process; clearing it keeps later in-process tests
            // on the shipped settings.
            Environment.SetEnvironmentVariable("ORFO_INF", null);
        }

        [Fact]
        public void WordFormsHandsTheSelectedWordItsLanguageAndTheInterfaceLanguage()
        {
            // The selection's language 1058 is passed on as is, while the interface language comes
            // from the shipped inf.
            string strOut = Host.Run("Мы видим столы.", "WordForms -s 3 -e 8 -l 1058");
            Assert.Contains("[WordForms] word forms of \"видим\", language 1058, interface 1049", strOut);
        }

        [Fact]
        public void WordFormsTakesTheSelectionOrTheWholeWordAtTheCaret()
        {
            Host.Open("Мы видим столы.", 3, 8);
            Assert.Equal("видим", Host.Call("ParadigmGetText"));
            Host.Open("Мы видим столы.", 11);
            // The caret at 11 lies inside "столы" (9-14), so the whole word is taken and the
            // selection moves to its start.
            Assert.Equal("столы", Host.Call("ParadigmGetText"));
            Assert.Equal(9, Host.App.Selection.Start);
        }

        [Fact]
        public void WordFormsLanguageOutsideTheListFallsBackToRussian()
        {
            Host.Open("Word");
            Host.App.Selection.LanguageID = Word.WdLanguageID.wdGerman;
            Assert.Equal((ushort)1031, Host.Call("GetWordSelectionLid"));
            // 1050 is not in the list, so 1049 is used.
            Host.App.Selection.LanguageID = (Word.WdLanguageID)1050;
            Assert.Equal((ushort)1049, Host.Call("GetWordSelectionLid"));
        }

        [Fact]
        public void HeritageHandsTheWordAtTheCaret()
        {
            // A caret at 5, inside "видим", is enough to hand over the whole word.
            string strOut = Host.Run("Мы видим столы.", "Heritage -s 5");
            Assert.Contains("[Heritage] Russian collection for \"видим\"", strOut);
        }

        [Theory]
        [InlineData("OrfoSetup", "[OrfoSetup]")]
        [InlineData("Manual", "[Manual]")]
        [InlineData("Tutorial", "[Tutorial]")]
        [InlineData("Help", "[Help]")]
        [InlineData("About", "[About]")]
        public void EachWindowButtonReachesItsEngineWindow(string strButton, string strWindow)
        {
            Assert.Contains(strWindow, Host.Run("Текст.", strButton));
        }
    }
}
