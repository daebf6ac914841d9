// Stand-in for Word's Selection, Font and text units (character, word, sentence, paragraph,
// story), for running the add-in on Linux; not Microsoft's code.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    // Unit boundaries. A word is a run of letters/digits/char 31, or one other char, with its
    // trailing spaces. A sentence ends after '.', '!' or '?' plus spaces, or after '\r'. A
    // paragraph (and a line) ends after '\r'. Positions 0 and the end are always boundaries.
    internal static class TextUnits
    {
        internal static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == (char)31;

        internal static int Unit(object arg, int def)
        {
            int unit = Arg.Int(arg, def);
            if (unit < 1 || unit > 6) throw new NotSupportedException("Unit " + unit);
            return unit;
        }

        static bool IsBoundary(string t, int unit, int p)
        {
            if (p <= 0 || p >= t.Length) return true;
            switch (unit)
            {
                case 1: return true;
                case 2: return t[p] != ' ' && !(IsWordChar(t[p - 1]) && IsWordChar(t[p]));
                case 3:
                    if (t[p - 1] == '\r') return true;
                    if (t[p] == ' ' || t[p] == '\r' || t[p - 1] != ' ') return false;
                    int q = p - 1;
                    while (q >= 0 && t[q] == ' ') q--;
                    return q >= 0 && (t[q] == '.' || t[q] == '!' || t[q] == '?');
                case 6: return false;
                default: return t[p - 1] == '\r';
            }
        }

        internal static int Next(string t, int unit, int p)
        {
            if (p >= t.Length) return t.Length;
            do p++; while (!IsBoundary(t, unit, p));
            return p;
        }

        internal static int Prev(string t, int unit, int p)
        {
            if (p <= 0) return 0;
            do p--; while (!IsBoundary(t, unit, p));
            return p;
        }

        internal static int Floor(string t, int unit, int p) => IsBoundary(t, unit, p) ? p : Prev(t, unit, p);
        internal static int Ceil(string t, int unit, int p) => IsBoundary(t, unit, p) ? p : Next(t, unit, p);

        // The unit containing p; at the end of the text, the last unit.
        internal static void At(string t, int unit, int p, out int s, out int e)
        {
            s = Floor(t, unit, p);
            e = Next(t, unit, s);
            if (s == e) s = Prev(t, unit, e);
        }

        // Moves p by |count| units in the direction of count's sign; returns the signed number moved.
        internal static int Step(string t, int unit, int count, ref int p)
        {
            int moved = 0;
            for (int i = 0; i < Math.Abs(count); i++)
            {
                int q = count > 0 ? Next(t, unit, p) : Prev(t, unit, p);
                if (q == p) break;
                p = q;
                moved++;
            }
            return count > 0 ? moved : -moved;
        }
    }

    public class Selection
    {
        internal readonly Document Doc;
        internal int start, end;
        bool startActive;   // which end an extending move moves

        internal Selection(Document doc)
        {
            Doc = doc;
            Find = new Find(this);
            Font = new Font(this);
            Words = new Words(this);
            Sentences = new Sentences(this);
        }

        public int Start { get { return start; } set { Select(value, Math.Max(Doc.Clamp(value), end)); } }
        public int End { get { return end; } set { Select(Math.Min(start, Doc.Clamp(value)), value); } }
        /// <summary>
        /// Always true in this stub, unlike Word, where it tells whether the selection's window is
        /// the active one.
        /// </summary>
        public bool Active => true;
        public bool ExtendMode { get; set; }
        public Find Find { get; }
        public Font Font { get; }
        public Words Words { get; }
        public Sentences Sentences { get; }
        public Range Range => new Range(Doc, start, end);

        public string Text
        {
            get { return Doc.text.Substring(start, end - start); }
            set { Doc.Edit(start, end, value); Select(start, start + (value ?? "").Length); }
        }

        /// <summary>
        /// Reads and sets one language for the whole document, unlike Word, where LanguageID
        /// belongs to the selected text.
        /// </summary>
        public WdLanguageID LanguageID { get { return Doc.LanguageID; } set { Doc.LanguageID = value; } }

        internal void Select(int s, int e)
        {
            s = Doc.Clamp(s);
            e = Doc.Clamp(e);
            start = Math.Min(s, e);
            end = Math.Max(s, e);
            startActive = false;
        }

        public void SetRange(int Start, int End) => Select(Start, End);
        public void WholeStory() => Select(0, Doc.text.Length);

        public int MoveStart(ref object Unit, ref object Count)
        {
            int p = start, moved = TextUnits.Step(Doc.text, TextUnits.Unit(Unit, 1), Arg.Int(Count, 1), ref p);
            Start = p;
            return moved;
        }

        public int MoveEnd(ref object Unit, ref object Count)
        {
            int p = end, moved = TextUnits.Step(Doc.text, TextUnits.Unit(Unit, 1), Arg.Int(Count, 1), ref p);
            End = p;
            return moved;
        }

        public int MoveLeft(ref object Unit, ref object Count, ref object Extend) => Move(-1, Unit, 1, Count, Extend, true);
        public int MoveRight(ref object Unit, ref object Count, ref object Extend) => Move(1, Unit, 1, Count, Extend, true);
        /// <summary>
        /// Up and down step by paragraphs here, because line boundaries are treated as paragraph
        /// ends. In Word, a line is a line of the laid-out page.
        /// </summary>
        public int MoveUp(ref object Unit, ref object Count, ref object Extend) => Move(-1, Unit, 5, Count, Extend, false);
        public int MoveDown(ref object Unit, ref object Count, ref object Extend) => Move(1, Unit, 5, Count, Extend, false);

        // wdExtend moves the active end; wdMove moves a caret, first collapsing a non-empty
        // selection towards dir (which counts as one unit for MoveLeft/MoveRight).
        int Move(int dir, object unitArg, int defUnit, object countArg, object extendArg, bool collapseCounts)
        {
            int unit = TextUnits.Unit(unitArg, defUnit), count = Arg.Int(countArg, 1) * dir;
            if (count == 0) return 0;
            if (Arg.Int(extendArg, 0) == (int)WdMovementType.wdExtend)
            {
                if (start == end) startActive = count < 0;
                int p = startActive ? start : end, other = startActive ? end : start;
                int moved = TextUnits.Step(Doc.text, unit, count, ref p);
                start = Math.Min(p, other);
                end = Math.Max(p, other);
                startActive = p < other;
                return Math.Abs(moved);
            }
            int q = count > 0 ? end : start, done = 0;
            if (start != end && collapseCounts)
            {
                done = 1;
                count -= Math.Sign(count);
            }
            done += Math.Abs(TextUnits.Step(Doc.text, unit, count, ref q));
            Select(q, q);
            return done;
        }

        public int HomeKey(ref object Unit, ref object Extend) => Key(false, Unit, Extend);
        public int EndKey(ref object Unit, ref object Extend) => Key(true, Unit, Extend);

        // wdStory goes to the document's start or end; other units to the paragraph's (line = paragraph).
        int Key(bool toEnd, object unitArg, object extendArg)
        {
            string t = Doc.text;
            int unit = TextUnits.Unit(unitArg, 5) == 6 ? 6 : 4, from = toEnd ? end : start;
            int p = toEnd ? TextUnits.Next(t, unit, TextUnits.Floor(t, unit, end)) : TextUnits.Floor(t, unit, start);
            if (toEnd && unit == 4 && p > end && t[p - 1] == '\r') p--;   // before the paragraph mark
            if (Arg.Int(extendArg, 0) == (int)WdMovementType.wdExtend)
            {
                if (toEnd) Select(start, p); else { Select(p, end); startActive = true; }
            }
            else Select(p, p);
            return Math.Abs(p - from);
        }

        public void TypeText(string Text)
        {
            Doc.Edit(start, end, Text);
            Select(start + (Text ?? "").Length, start + (Text ?? "").Length);
        }

        public int Delete(ref object Unit, ref object Count) => Doc.Delete(ref start, ref end, Unit, Count);

        // Grows the selection to whole units; a caret gets the unit it is in. Returns chars added.
        public int Expand(ref object Unit)
        {
            int unit = TextUnits.Unit(Unit, 2), s, e, old = end - start;
            if (start == end) TextUnits.At(Doc.text, unit, start, out s, out e);
            else
            {
                s = TextUnits.Floor(Doc.text, unit, start);
                e = TextUnits.Ceil(Doc.text, unit, end);
            }
            Select(s, e);
            return e - s - old;
        }

        public void Copy()
        {
            if (start == end) throw new COMException("This method or property is not available because no text is selected.");
            Doc.App.Clipboard = Text;
        }

        public void Paste()
        {
            if (Doc.App.Clipboard != null) TypeText(Doc.App.Clipboard);
        }

        public Range GoTo(ref object What, ref object Which, ref object Count, ref object Name)
        {
            int what = Arg.Int(What, 1);
            // Only bookmarks can be reached in this stub, and every other item throws. Word also
            // goes to pages, lines, fields and other items.
            if (what != (int)WdGoToItem.wdGoToBookmark)
                throw new COMException(what == (int)WdGoToItem.wdGoToField ? "There are no fields in the document." : "GoTo item " + what + " is not supported.");
            var bm = Doc.Bookmarks.Find(Arg.Str(Name)) ?? throw new COMException("The bookmark does not exist.");
            Select(bm.start, bm.end);
            return Range;
        }
    }

    public class Font
    {
        readonly Selection sel;
        internal Font(Selection sel) => this.sel = sel;

        /// <summary>
        /// Gives the color of the first selected char only, unlike Word, which returns wdUndefined
        /// when the selection mixes colors.
        /// </summary>
        public WdColorIndex ColorIndex
        {
            get { return (WdColorIndex)sel.Doc.GetAttr(Document.Color, sel.start); }
            set { sel.Doc.SetAttr(Document.Color, sel.start, sel.end, (int)value); }
        }

        public int Hidden
        {
            get { return sel.Doc.GetAttr(Document.Hidden, sel.start); }
            set { sel.Doc.SetAttr(Document.Hidden, sel.start, sel.end, value); }
        }
    }

    // The units of a selection; First is the whole unit at the selection's start.
    public abstract class UnitList
    {
        readonly Selection sel;
        readonly int unit;
        internal UnitList(Selection sel, int unit) { this.sel = sel; this.unit = unit; }

        public Range First
        {
            get
            {
                int s, e;
                TextUnits.At(sel.Doc.text, unit, sel.start, out s, out e);
                return new Range(sel.Doc, s, e);
            }
        }
    }

    public sealed class Words : UnitList { internal Words(Selection sel) : base(sel, 2) { } }
    public sealed class Sentences : UnitList { internal Sentences(Selection sel) : base(sel, 3) { } }
}
