/*
 * Tests hyphenation and its removal. Whole runs check the printed document and the code passed to
 * EndDialog, with "¬" marking each break in the expected text. TypeHyphenation is called by
 * reflection on a live selection, where the break is character 31.
 */
using Xunit;

namespace TryAddin.Tests
{
    /// <summary>Hyphenation and hyphen removal: HyphDoc's walk, HyphWord and TypeHyphenation.</summary>
    public class HyphenationTests
    {
        const string Text = "Переносы слов, 2024 год.\nВторая строка текста.";
        /// <summary>
        /// Short words and the number 2024 get no breaks.
        /// </summary>
        const string Hyphenated = "Пе¬ре¬но¬сы слов, 2024 год.\nВто¬рая строка тек¬ста.";

        [Fact]
        public void HyphenationPutsSoftHyphensAtTheBreakPointsOfTheWholeDocument()
        {
            string strOut = Host.Run(Text, "Hyphenation");
            Assert.Contains(Hyphenated + "\n", strOut);
            Assert.Contains("[EndDialog] 3", strOut);
        }

        [Fact]
        public void UnHyphenationGivesBackTheOriginalText()
        {
            // The input carries character 31 where the expected text shows "¬".
            string strOut = Host.Run(Hyphenated.Replace('¬', (char)31), "UnHyphenation");
            Assert.Contains("-- document\n" + Text + "\n", strOut);
            Assert.Contains("[EndDialog] 7", strOut);
        }

        [Fact]
        public void HyphDocWalksTheSelectionOrFromTheCaretOn()
        {
            // The first line plus its break is 25 characters, so selection 25..32 covers only
            // "Вторая " and only that word is hyphenated.
            string strOut = Host.Run(Text, "Hyphenation -s 25 -e 32");
            Assert.Contains("Переносы слов, 2024 год.\nВто¬рая строка текста.\n", strOut);
            Assert.Contains("[EndDialog] 2", strOut);
            // A bare caret at 25 hyphenates from there to the end and leaves the first line alone.
            strOut = Host.Run(Text, "Hyphenation -s 25");
            Assert.Contains("Переносы слов, 2024 год.\nВто¬рая строка тек¬ста.\n", strOut);
            Assert.Contains("[EndDialog] 1", strOut);
        }

        [Fact]
        public void TypeHyphenationLeavesTheCaretAfterTheWordInBothDirections()
        {
            Host.Open("слово тут", 0, 5);
            Host.Call("TypeHyphenation", true, 31, "сло\u001fво");
            Assert.Equal("сло\u001fво тут", Host.Text);
            // The inserted character makes the word 6 long, and the caret lands right after it.
            Assert.Equal(6, Host.App.Selection.Start);
            Assert.Equal(6, Host.App.Selection.End);
            Host.App.Selection.SetRange(0, 6);
            // Removal returns 1u and shrinks the word back to 5.
            Assert.Equal(1u, Host.Call("TypeHyphenation", false, 31, "сло\u001fво"));
            Assert.Equal("слово тут", Host.Text);
            Assert.Equal(5, Host.App.Selection.End);
        }
    }
}
