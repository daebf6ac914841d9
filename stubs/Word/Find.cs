// Stand-in for Word's Find (plain and wildcard search, replace), for running the add-in on Linux;
// not Microsoft's code.
using System;

namespace Microsoft.Office.Interop.Word
{
    public class Find
    {
        readonly Selection sel;
        internal Find(Selection sel) => this.sel = sel;

        public bool Found { get; private set; }
        public void ClearFormatting() { }

        // Searches the selection if it is non-empty, else from the caret to the end (or, going
        // back, from the start to the caret); wdFindContinue goes on over the rest of the
        // document. A hit becomes the selection. ReplaceWith is literal text.
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord,
            ref object MatchWildcards, ref object MatchSoundsLike, ref object MatchAllWordForms,
            ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith,
            ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            var m = new Matcher(Arg.Str(FindText), Arg.Bool(MatchCase, false),
                Arg.Bool(MatchWholeWord, false), Arg.Bool(MatchWildcards, false));
            bool forward = Arg.Bool(Forward, true);
            bool wrap = Arg.Int(Wrap, 0) == (int)WdFindWrap.wdFindContinue;
            int replace = Arg.Int(Replace, 0);
            string with = Arg.Str(ReplaceWith);
            Document doc = sel.Doc;
            int s = sel.start, e = sel.end, n = doc.text.Length, hit, hitEnd;
            Found = false;

            if (replace == (int)WdReplace.wdReplaceAll)
            {
                int a = s, b = e;
                if (wrap) { a = 0; b = n; }
                else if (s == e && forward) b = n;
                else if (s == e) a = 0;
                for (int p = a; (hit = m.Search(doc.text, p, b, true, out hitEnd)) >= 0; p = hit + with.Length)
                {
                    doc.Edit(hit, hitEnd, with);
                    b += with.Length - (hitEnd - hit);
                    Found = true;
                }
                return Found;
            }

            if (s != e) hit = m.Search(doc.text, s, e, forward, out hitEnd);
            else hit = forward ? m.Search(doc.text, s, n, true, out hitEnd) : m.Search(doc.text, 0, s, false, out hitEnd);
            if (hit < 0 && wrap && s != e)
                hit = forward ? m.Search(doc.text, e, n, true, out hitEnd) : m.Search(doc.text, 0, s, false, out hitEnd);
            if (hit < 0 && wrap) hit = m.Search(doc.text, 0, n, forward, out hitEnd);
            if (hit < 0) return false;

            if (replace == (int)WdReplace.wdReplaceOne)
            {
                doc.Edit(hit, hitEnd, with);
                hitEnd = hit + with.Length;
            }
            sel.Select(hit, hitEnd);
            return Found = true;
        }
    }

    // Plain or wildcard matching. Wildcards: '<' and '>' word start/end, '*' any run (shortest
    // first), '?' one char, [abc] [a-z] [!...] sets, '\' makes the next char literal.
    internal class Matcher
    {
        readonly string pat;
        readonly bool matchCase, wholeWord, wild;

        internal Matcher(string pat, bool matchCase, bool wholeWord, bool wild)
        {
            this.pat = pat;
            this.matchCase = matchCase;
            this.wholeWord = wholeWord && !wild;
            this.wild = wild;
        }

        // The first (or, backwards, the last) non-empty match inside [a, b); -1 if none.
        internal int Search(string t, int a, int b, bool forward, out int end)
        {
            end = -1;
            if (pat.Length == 0) return -1;
            for (int i = 0; i < b - a; i++)
            {
                int p = forward ? a + i : b - 1 - i;
                end = MatchAt(t, p, b);
                if (end > p) return p;
            }
            end = -1;
            return -1;
        }

        int MatchAt(string t, int p, int limit)
        {
            if (wild) return Wild(t, 0, p, limit);
            int q = p + pat.Length;
            if (q > limit || string.Compare(t, p, pat, 0, pat.Length,
                matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) != 0) return -1;
            if (wholeWord && ((p > 0 && TextUnits.IsWordChar(t[p - 1])) || (q < t.Length && TextUnits.IsWordChar(t[q])))) return -1;
            return q;
        }

        bool Same(char a, char b) => a == b || (!matchCase && char.ToUpperInvariant(a) == char.ToUpperInvariant(b));

        // The end of a match of pat[i..] at p that stays within limit, or -1.
        int Wild(string t, int i, int p, int limit)
        {
            if (i == pat.Length) return p;
            char c = pat[i];
            switch (c)
            {
                case '*':
                    for (int q = p; q <= limit; q++)
                    {
                        int r = Wild(t, i + 1, q, limit);
                        if (r >= 0) return r;
                    }
                    return -1;
                case '?':
                    return p < limit ? Wild(t, i + 1, p + 1, limit) : -1;
                case '<':
                    bool starts = p < t.Length && TextUnits.IsWordChar(t[p]) && (p == 0 || !TextUnits.IsWordChar(t[p - 1]));
                    return starts ? Wild(t, i + 1, p, limit) : -1;
                case '>':
                    bool ends = p > 0 && TextUnits.IsWordChar(t[p - 1]) && (p == t.Length || !TextUnits.IsWordChar(t[p]));
                    return ends ? Wild(t, i + 1, p, limit) : -1;
                case '[':
                    int close = pat.IndexOf(']', i + 1);
                    if (close < 0) break;
                    return p < limit && InSet(i + 1, close, t[p]) ? Wild(t, close + 1, p + 1, limit) : -1;
                case '\\':
                    if (i + 1 < pat.Length) c = pat[++i];
                    break;
            }
            return p < limit && Same(t[p], c) ? Wild(t, i + 1, p + 1, limit) : -1;
        }

        // Whether ch is in the set pat[from..to), which may start with '!' and hold ranges x-y.
        bool InSet(int from, int to, char ch)
        {
            bool negate = from < to && pat[from] == '!', hit = false;
            for (int k = negate ? from + 1 : from; k < to && !hit; k++)
            {
                char lo = pat[k], hi = lo;
                if (k + 2 < to && pat[k + 1] == '-') { hi = pat[k + 2]; k += 2; }
                hit = In(ch, lo, hi) || (!matchCase && (In(char.ToUpperInvariant(ch), lo, hi) || In(char.ToLowerInvariant(ch), lo, hi)));
            }
            return hit != negate;
        }

        static bool In(char ch, char lo, char hi) => ch >= lo && ch <= hi;
    }
}
