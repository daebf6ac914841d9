// Stand-in for Word's object model (application, documents, ranges, bookmarks) and Office's
// MsoLanguageID, for running the add-in on Linux; not Microsoft's code. Only what the add-in
// calls is here. A document is a plain string whose paragraphs end with '\r'.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public enum MsoLanguageID
    {
        msoLanguageIDGerman = 1031, msoLanguageIDEnglishUS = 1033, msoLanguageIDRussian = 1049,
        msoLanguageIDUkrainian = 1058
    }
}

namespace Microsoft.Office.Interop.Word
{
    using Microsoft.Office.Core;

    public enum WdUnits { wdCharacter = 1, wdWord = 2, wdSentence = 3, wdParagraph = 4, wdLine = 5, wdStory = 6 }
    public enum WdMovementType { wdMove = 0, wdExtend = 1 }
    public enum WdFindWrap { wdFindStop = 0, wdFindContinue = 1, wdFindAsk = 2 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdNewDocumentType { wdNewBlankDocument = 0 }
    public enum WdWordDialog { wdDialogFileSummaryInfo = 86 }
    public enum WdInternationalIndex { wdProductLanguageID = 26 }
    public enum WdGoToItem { wdGoToBookmark = -1, wdGoToField = 7 }
    public enum WdViewType { wdNormalView = 1, wdPrintView = 3 }
    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdSaveChanges = -1, wdPromptToSaveChanges = -2 }
    public enum WdOriginalFormat { wdOriginalDocumentFormat = 1 }
    public enum WdColorIndex
    {
        wdNoHighlight = 0, wdAuto = 0, wdBlack = 1, wdBlue = 2, wdTurquoise = 3, wdBrightGreen = 4,
        wdPink = 5, wdRed = 6, wdYellow = 7, wdWhite = 8, wdDarkBlue = 9, wdTeal = 10, wdGreen = 11,
        wdViolet = 12, wdDarkRed = 13, wdDarkYellow = 14, wdGray50 = 15, wdGray25 = 16
    }
    public enum WdLanguageID
    {
        wdGerman = 1031, wdEnglishUS = 1033, wdSpanish = 1034, wdFrench = 1036, wdItalian = 1040,
        wdPortugueseBrazil = 1046, wdRussian = 1049, wdUkrainian = 1058, wdPortuguese = 2070
    }

    // Reads the boxed optional arguments that callers pass by ref; null or Missing means default.
    internal static class Arg
    {
        internal static bool None(object o) => o == null || o is System.Reflection.Missing;
        internal static int Int(object o, int def) => None(o) ? def : Convert.ToInt32(o);
        internal static bool Bool(object o, bool def) => None(o) ? def : Convert.ToBoolean(o);
        internal static string Str(object o) => None(o) ? "" : Convert.ToString(o);
    }

    public class Application
    {
        internal string Clipboard;
        internal int NewCount;

        public Application()
        {
            Documents = new Documents(this);
            Dialogs = new Dialogs(this);
        }

        public Documents Documents { get; }
        public Dialogs Dialogs { get; }
        public Document ActiveDocument => Documents.Active ?? throw new COMException("No document is open.");
        public Selection Selection => Documents.Active?.Selection;
        public Window ActiveWindow => ActiveDocument.ActiveWindow;
        public MsoLanguageID Language { get; set; } = MsoLanguageID.msoLanguageIDEnglishUS;
        /// <summary>
        /// A fixed version string in this stub, unlike Word, which reports the installed version.
        /// </summary>
        public string Version => "12.0";
        public bool SpecialMode => false;
        public string Caption { get; set; } = "Word";
        public bool ScreenUpdating { get; set; } = true;
        public string StatusBar { get; set; } = "";

        public object get_International(WdInternationalIndex Index)
        {
            // Only the product language is answered, and it is always 1033 here. Word reports its
            // installed language and answers many indexes that throw here.
            if (Index == WdInternationalIndex.wdProductLanguageID) return 1033;
            throw new NotSupportedException("International index " + Index);
        }
    }

    public class Documents : IEnumerable<Document>
    {
        readonly Application app;
        readonly List<Document> docs = new List<Document>();
        readonly List<Document> recent = new List<Document>();   // last one is active

        internal Documents(Application app) => this.app = app;

        public int Count => docs.Count;
        internal Document Active => recent.Count == 0 ? null : recent[recent.Count - 1];

        /// <summary>
        /// All four arguments are ignored in this stub, so every new document starts blank. Word
        /// builds the new document from the template it is given.
        /// </summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
            => Insert(new Document(app, "Document" + (++app.NewCount), "", ""));

        // Host side: opens a document with the given text; '\r\n' and '\n' become '\r'.
        public Document Open(string FileName, string Text)
        {
            int cut = FileName.LastIndexOfAny(new[] { '/', '\\' });
            var doc = new Document(app, FileName.Substring(cut + 1), cut < 0 ? "" : FileName.Substring(0, cut),
                (Text ?? "").Replace("\r\n", "\r").Replace('\n', '\r'));
            doc.FullName = FileName;
            return Insert(doc);
        }

        Document Insert(Document doc)
        {
            docs.Add(doc);
            recent.Add(doc);
            return doc;
        }

        internal void Activate(Document doc) { recent.Remove(doc); recent.Add(doc); }
        internal void Remove(Document doc) { docs.Remove(doc); recent.Remove(doc); }

        public IEnumerator<Document> GetEnumerator() => docs.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface _Document
    {
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class Document : _Document
    {
        internal const int Highlight = 0, Color = 1, Hidden = 2;
        internal readonly Application App;
        internal string text;
        readonly List<int>[] attrs = { new List<int>(), new List<int>(), new List<int>() };
        internal string Title = "", Keywords = "";
        /// <summary>
        /// One language per document, defaulting to wdRussian, unlike Word, which keeps a language
        /// on each run of text.
        /// </summary>
        internal WdLanguageID LanguageID = WdLanguageID.wdRussian;
        internal readonly Selection Selection;

        internal Document(Application app, string name, string path, string text)
        {
            App = app;
            Name = name;
            Path = path;
            FullName = name;
            this.text = text;
            foreach (var a in attrs) a.AddRange(new int[text.Length]);
            Selection = new Selection(this);
            Bookmarks = new Bookmarks(this);
            Tables = new Tables();
            ActiveWindow = new Window(this);
        }

        public string Name { get; }
        public string Path { get; }
        public string FullName { get; internal set; }
        public bool Saved { get; set; } = true;
        public Bookmarks Bookmarks { get; }
        public Tables Tables { get; }
        public Window ActiveWindow { get; }
        public Range Content => new Range(this, 0, text.Length);

        public Range Range(ref object Start, ref object End) => new Range(this, Arg.Int(Start, 0), Arg.Int(End, text.Length));

        public void Activate() => App.Documents.Activate(this);

        // No file is written: wdSaveChanges only marks the document saved.
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            if (Arg.Int(SaveChanges, (int)WdSaveOptions.wdPromptToSaveChanges) == (int)WdSaveOptions.wdSaveChanges) Saved = true;
            App.Documents.Remove(this);
        }

        internal int Clamp(int p) => p < 0 ? 0 : p > text.Length ? text.Length : p;

        // The attribute of the char at p, or of the last char when p is the end.
        internal int GetAttr(int kind, int p)
        {
            var a = attrs[kind];
            return a.Count == 0 ? 0 : a[Math.Min(p, a.Count - 1)];
        }

        internal void SetAttr(int kind, int s, int e, int value)
        {
            for (int i = s; i < e; i++) attrs[kind][i] = value;
            if (e > s) Saved = false;
        }

        // Replaces [a, b) with s. New chars take the attributes of the char before them; the
        // selection and the bookmarks move with the text.
        internal void Edit(int a, int b, string s)
        {
            s = s ?? "";
            int from = a > 0 ? a - 1 : b < text.Length ? b : -1;
            foreach (var list in attrs)
            {
                int v = from < 0 ? 0 : list[from];
                list.RemoveRange(a, b - a);
                list.InsertRange(a, Enumerable.Repeat(v, s.Length));
            }
            text = text.Substring(0, a) + s + text.Substring(b);
            Shift(ref Selection.start, ref Selection.end, a, b, s.Length);
            foreach (var bm in Bookmarks.list) Shift(ref bm.start, ref bm.end, a, b, s.Length);
            Saved = false;
        }

        static void Shift(ref int start, ref int end, int a, int b, int len)
        {
            bool empty = start == end;
            start = start <= a ? start : start >= b ? start + len - (b - a) : a;
            end = empty ? start : end <= a ? end : end >= b ? end + len - (b - a) : a + len;
        }

        // Deletes [s, e) if non-empty, else Count units from s (backwards if negative).
        internal int Delete(ref int s, ref int e, object unitArg, object countArg)
        {
            if (s != e)
            {
                Edit(s, e, "");
                e = s;
                return 1;
            }
            int p = s, moved = TextUnits.Step(text, TextUnits.Unit(unitArg, 1), Arg.Int(countArg, 1), ref p);
            int a = Math.Min(s, p);
            Edit(a, Math.Max(s, p), "");
            s = e = a;
            return moved;
        }
    }

    public class Window
    {
        readonly Document doc;
        internal Window(Document doc) => this.doc = doc;
        public string Caption => doc.Name;
        public View View { get; } = new View();
        public void Activate() => doc.Activate();
    }

    public class View
    {
        internal View() { }
        public WdViewType Type { get; set; } = WdViewType.wdPrintView;
    }

    public class Dialogs
    {
        readonly Application app;
        internal Dialogs(Application app) => this.app = app;
        /// <summary>
        /// Index is ignored: every index gives the summary-info dialog, unlike Word, which returns
        /// the dialog asked for.
        /// </summary>
        public Dialog this[WdWordDialog Index] => new SummaryInfoDialog(app.ActiveDocument);
    }

    // As in Word, the Dialog type declares no dialog fields; callers reach them by late binding.
    public interface Dialog
    {
        void Execute();
    }

    // The summary-info dialog: Title and KeyWords are filled from the document, Execute writes
    // them back.
    public class SummaryInfoDialog : Dialog
    {
        readonly Document doc;
        internal SummaryInfoDialog(Document doc)
        {
            this.doc = doc;
            Title = doc.Title;
            KeyWords = doc.Keywords;
        }

        public string Title { get; set; }
        public string KeyWords { get; set; }

        public void Execute()
        {
            doc.Saved &= doc.Title == Title && doc.Keywords == KeyWords;
            doc.Title = Title;
            doc.Keywords = KeyWords;
        }
    }

    public class Tables
    {
        internal Tables() { }
        /// <summary>
        /// Always 0, and indexing always throws, since this stub holds no tables; Word counts the
        /// document's tables.
        /// </summary>
        public int Count => 0;
        public Table this[int Index] => throw new COMException("The document has no tables.");
    }

    public class Table
    {
        internal Table() { }
        /// <summary>
        /// Does nothing in this stub; in Word it selects the whole table.
        /// </summary>
        public void Select() { }
    }

    public class Bookmarks
    {
        readonly Document doc;
        internal readonly List<Bookmark> list = new List<Bookmark>();
        internal Bookmarks(Document doc) => this.doc = doc;

        public int Count => list.Count;
        public bool Exists(string Name) => Find(Name) != null;

        [System.Runtime.CompilerServices.IndexerName("Bookmark")]
        public Bookmark this[object Index] => Item(ref Index);

        // By name, ignoring case as Word does.
        public Bookmark Item(ref object Index)
        {
            return Find(Arg.Str(Index)) ?? throw new COMException("The requested member of the collection does not exist.");
        }

        // Marks the Range (the selection if missing), replacing a bookmark of the same name.
        public Bookmark Add(string Name, ref object Range)
        {
            var r = Range as Range ?? doc.Selection.Range;
            list.Remove(Find(Name));
            var bm = new Bookmark(doc, Name, r.Start, r.End);
            list.Add(bm);
            return bm;
        }

        internal Bookmark Find(string name) => list.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public class Bookmark
    {
        readonly Document doc;
        internal int start, end;

        internal Bookmark(Document doc, string name, int start, int end)
        {
            this.doc = doc;
            Name = name;
            this.start = start;
            this.end = end;
        }

        public string Name { get; }
        public int Start => start;
        public int End => end;
        public Range Range => new Range(doc, start, end);
        public void Delete() => doc.Bookmarks.list.Remove(this);
        public void Select() => doc.Selection.Select(start, end);
    }

    // A span of a document. It keeps its own positions: edits made elsewhere do not move it.
    public class Range
    {
        readonly Document doc;
        int start, end;

        internal Range(Document doc, int start, int end)
        {
            this.doc = doc;
            start = doc.Clamp(start);
            end = doc.Clamp(end);
            this.start = Math.Min(start, end);
            this.end = Math.Max(start, end);
        }

        public int Start { get { return start; } set { start = doc.Clamp(value); if (start > end) end = start; } }
        public int End { get { return end; } set { end = doc.Clamp(value); if (end < start) start = end; } }

        public string Text
        {
            get { Fix(); return doc.text.Substring(start, end - start); }
            set { Fix(); doc.Edit(start, end, value); end = start + (value ?? "").Length; }
        }

        /// <summary>
        /// Reads the highlight of the range's first char only, unlike Word, which returns
        /// wdUndefined for a range with mixed highlighting.
        /// </summary>
        public WdColorIndex HighlightColorIndex
        {
            get { Fix(); return (WdColorIndex)doc.GetAttr(Document.Highlight, start); }
            set { Fix(); doc.SetAttr(Document.Highlight, start, end, (int)value); }
        }

        public int Delete(ref object Unit, ref object Count) { Fix(); return doc.Delete(ref start, ref end, Unit, Count); }
        public void Select() { Fix(); doc.Selection.Select(start, end); }

        void Fix() { end = doc.Clamp(end); start = Math.Min(start, end); }
    }
}
