// Stand-in for Microsoft Word (Microsoft.Office.Interop.Word, Microsoft.Office.Core): Word is the host
// program and can't be had here. A plain in-memory document with only the members the add-in calls, plus
// what the host example needs to load a document and print it. Not Word: no layout, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }
    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }
}

namespace Microsoft.Office.Interop.Word
{
    public enum WdColor
    {
        wdColorAutomatic = -16777216, wdColorLightYellow = 10092543, wdColorLightTurquoise = 16777164,
        wdColorLightGreen = 13434828, wdColorGray10 = 15132390
    }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdTextOrientation { wdTextOrientationHorizontal = 0 }
    public enum WdLineSpacing { wdLineSpaceSingle = 0, wdLineSpaceExactly = 4 }
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0 }
    public enum WdOutlineLevel { wdOutlineLevelBodyText = 10 }
    public enum WdBaselineAlignment { wdBaselineAlignBaseline = 2 }
    public enum WdTextureIndex { wdTextureNone = 0 }
    public enum WdLayoutMode { wdLayoutModeDefault = 0, wdLayoutModeGrid = 1 }

    public interface Application
    {
        Document ActiveDocument { get; }
        Selection Selection { get; }
        bool ScreenUpdating { get; set; }
        float MillimetersToPoints(float Millimeters);
    }

    public interface Document
    {
        bool TrackRevisions { get; set; }
        Application Application { get; }
        Characters Characters { get; }
        Paragraphs Paragraphs { get; }
        Sections Sections { get; }
        Comments Comments { get; }
        Endnotes Endnotes { get; }
        Footnotes Footnotes { get; }
        TablesOfContents TablesOfContents { get; }
        StoryRanges StoryRanges { get; }
        Fields Fields { get; }
        ContentControls ContentControls { get; }
        void DeleteAllComments();
        Range Range(ref object Start, ref object End);
        Range Range(object Start, object End);
    }

    public interface Range
    {
        int Start { get; }
        int End { get; }
        string Text { get; }
        Characters Characters { get; }
        Paragraphs Paragraphs { get; }
        Font Font { get; }
        Shading Shading { get; }
        ParagraphFormat ParagraphFormat { get; }
        OMaths OMaths { get; }
        Tables Tables { get; }
        InlineShapes InlineShapes { get; }
        Hyperlinks Hyperlinks { get; }
        WdTextOrientation Orientation { get; set; }
        void InsertBefore(string Text);
    }

    public interface Characters { int Count { get; } Range this[int Index] { get; } }
    public interface Paragraphs : IEnumerable { int Count { get; } }
    public interface Paragraph
    {
        Range Range { get; }
        float FirstLineIndent { get; set; }
        float CharacterUnitFirstLineIndent { get; set; }
    }
    public interface Sections : IEnumerable { }
    public interface Section { PageSetup PageSetup { get; } Range Range { get; } }
    public interface PageSetup
    {
        TextColumns TextColumns { get; }
        WdLayoutMode LayoutMode { get; set; }
        float CharsLine { get; set; }
        float LinesPage { get; set; }
    }
    public interface TextColumns { void SetCount(int NumColumns); int Count { get; } int EvenlySpaced { get; set; } int LineBetween { get; set; } }
    public interface Comments { int Count { get; } Comment Add(Range Range, ref object Text); Comment Add(Range Range, object Text); }
    public interface Comment { string Author { get; set; } Range Scope { get; } string Text { get; } }
    public interface Deletable { void Delete(); }
    /// <summary>A collection with its count and 1-based items.</summary>
    public interface WordCollection<T> : IEnumerable { int Count { get; } T this[int Index] { get; } }
    public interface Endnotes : WordCollection<Endnote> { }
    public interface Endnote : Deletable { }
    public interface Footnotes : WordCollection<Footnote> { }
    public interface Footnote : Deletable { }
    public interface TablesOfContents : WordCollection<TableOfContents> { }
    public interface TableOfContents : Deletable { }
    public interface StoryRanges : IEnumerable { }
    public interface Hyperlinks : WordCollection<Hyperlink> { }
    public interface Hyperlink : Deletable { }
    public interface Fields : WordCollection<Field> { }
    public interface Field : Deletable { }
    public interface ContentControls : WordCollection<ContentControl> { }
    public interface ContentControl { void Delete(bool DeleteContents = false); }
    public interface OMaths { int Count { get; } }
    public interface Tables { int Count { get; } }
    public interface InlineShapes { int Count { get; } }

    public interface Selection
    {
        int Start { get; set; }
        int End { get; set; }
        void WholeStory();
        Find Find { get; }
        Font Font { get; }
        ParagraphFormat ParagraphFormat { get; }
    }
    public interface Find
    {
        void ClearFormatting();
        string Text { get; set; }
        Replacement Replacement { get; }
        bool MatchFuzzy { get; set; }
        bool Forward { get; set; }
        bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl);
    }
    public interface Replacement { void ClearFormatting(); string Text { get; set; } }
    public interface Shading
    {
        WdColor BackgroundPatternColor { get; set; }
        WdColor ForegroundPatternColor { get; set; }
        WdTextureIndex Texture { get; set; }
    }
    public interface Font
    {
        Shading Shading { get; }
        string NameFarEast { get; set; }
        string NameAscii { get; set; }
        string NameOther { get; set; }
        string Name { get; set; }
        float Size { get; set; }
        int Bold { get; set; }
        int Italic { get; set; }
        int StrikeThrough { get; set; }
        int DoubleStrikeThrough { get; set; }
        int Outline { get; set; }
        int Emboss { get; set; }
        int Shadow { get; set; }
        int Hidden { get; set; }
        int SmallCaps { get; set; }
        int AllCaps { get; set; }
        WdColor Color { get; set; }
        int Engrave { get; set; }
        float Spacing { get; set; }
        int Scaling { get; set; }
        int Position { get; set; }
    }
    public interface ParagraphFormat
    {
        float SpaceBefore { get; set; }
        int SpaceBeforeAuto { get; set; }
        float SpaceAfter { get; set; }
        int SpaceAfterAuto { get; set; }
        WdLineSpacing LineSpacingRule { get; set; }
        float LineSpacing { get; set; }
        int WordWrap { get; set; }
        WdParagraphAlignment Alignment { get; set; }
        int WidowControl { get; set; }
        int KeepWithNext { get; set; }
        int KeepTogether { get; set; }
        int PageBreakBefore { get; set; }
        int NoLineNumber { get; set; }
        int Hyphenation { get; set; }
        float FirstLineIndent { get; set; }
        WdOutlineLevel OutlineLevel { get; set; }
        float CharacterUnitLeftIndent { get; set; }
        float CharacterUnitRightIndent { get; set; }
        float CharacterUnitFirstLineIndent { get; set; }
        float LineUnitBefore { get; set; }
        float LineUnitAfter { get; set; }
        int AutoAdjustRightIndent { get; set; }
        int DisableLineHeightGrid { get; set; }
        int FarEastLineBreakControl { get; set; }
        int HangingPunctuation { get; set; }
        int HalfWidthPunctuationOnTopOfLine { get; set; }
        int AddSpaceBetweenFarEastAndAlpha { get; set; }
        int AddSpaceBetweenFarEastAndDigit { get; set; }
        WdBaselineAlignment BaseLineAlignment { get; set; }
    }

    // ---------------------------------------------------------------- the in-memory implementation

    /// <summary>The host application: one active document.</summary>
    public class ApplicationClass : Application
    {
        /// <summary>
        /// ActiveDocument is null until the host sets it, and Selection then throws
        /// NullReferenceException; Word raises a COMException when no document is open.
        /// </summary>
        public Document ActiveDocument { get; set; }
        public Selection Selection => ((DocumentClass)ActiveDocument).Selection;
        public bool ScreenUpdating { get; set; } = true;
        public float MillimetersToPoints(float Millimeters) => Millimeters * 72f / 25.4f;
    }

    /// <summary>
    /// A document: the paragraphs joined with \r (each ending with \r, as in Word), one attribute table per
    /// character (shading, font, and at a paragraph mark the paragraph's format), the comments and one section.
    /// </summary>
    public class DocumentClass : Document
    {
        internal readonly StringBuilder text = new StringBuilder();
        internal readonly List<Dictionary<string, object>> attrs = new List<Dictionary<string, object>>();
        internal readonly List<CommentClass> comments = new List<CommentClass>();
        readonly List<WeakReference<RangeClass>> live = new List<WeakReference<RangeClass>>();
        internal readonly SelectionClass Selection;
        readonly PageSetupClass pageSetup = new PageSetupClass();

        public DocumentClass(Application application, IEnumerable<string> paragraphs)
        {
            Application = application;
            foreach (string p in paragraphs)
            {
                Insert(text.Length, p + "\r", null);
            }
            Selection = new SelectionClass(this);
        }

        public string Text => text.ToString();
        public IReadOnlyList<CommentClass> CommentList => comments;
        public PageSetup PageSetup => pageSetup;

        /// <summary>
        /// Only stored: edits made here are never recorded as revisions, whereas Word tracks
        /// insertions and deletions while it is true.
        /// </summary>
        public bool TrackRevisions { get; set; }
        public Application Application { get; }
        public Characters Characters => new CharactersClass(this, 0, text.Length);
        public Paragraphs Paragraphs => new ParagraphsClass(this, 0, text.Length);
        /// <summary>
        /// There is always one section, and every call shares the one page setup; a Word document
        /// can have several sections, each with its own page setup.
        /// </summary>
        public Sections Sections => new List<Section> { new SectionClass(this, pageSetup) }.AsCollection<Sections>();
        public Comments Comments => new CommentsClass(this);
        public Endnotes Endnotes => Empty.Instance;
        public Footnotes Footnotes => Empty.Instance;
        public TablesOfContents TablesOfContents => Empty.Instance;
        /// <summary>
        /// Only the main text is listed; Word also lists other stories, such as comments or
        /// headers, when the document has them.
        /// </summary>
        public StoryRanges StoryRanges => new List<Range> { Range(0, text.Length) }.AsCollection<StoryRanges>();
        public Fields Fields => Empty.Instance;
        public ContentControls ContentControls => Empty.Instance;
        public void DeleteAllComments() => comments.Clear();
        public Range Range(ref object Start, ref object End) => Range(Start, End);
        /// <summary>
        /// A null Start or End becomes 0, and Type.Missing throws InvalidCastException; Word takes
        /// an omitted Start or End as the start or end of the document.
        /// </summary>
        public Range Range(object Start, object End) => new RangeClass(this, Convert.ToInt32(Start), Convert.ToInt32(End));

        internal void Track(RangeClass r)
        {
            if (live.Count > 4096) live.RemoveAll(w => !w.TryGetTarget(out _));
            live.Add(new WeakReference<RangeClass>(r));
        }

        /// <summary>Inserts text at pos; ranges after it move, a range starting there grows when it is <paramref name="owner"/>.</summary>
        internal void Insert(int pos, string s, RangeClass owner)
        {
            Dictionary<string, object> like = pos < attrs.Count ? attrs[pos] : pos > 0 ? attrs[pos - 1] : null;
            text.Insert(pos, s);
            attrs.InsertRange(pos, s.Select(c => like == null ? new Dictionary<string, object>() : new Dictionary<string, object>(like)));
            foreach (var w in live)
            {
                if (!w.TryGetTarget(out RangeClass r)) continue;
                if (r != owner && r.start >= pos) r.start += s.Length;
                if (r.end > pos || (r == owner && r.end == pos)) r.end += s.Length;
            }
        }

        internal int ParagraphStart(int pos)
        {
            int i = pos - 1;
            while (i >= 0 && text[i] != '\r') i--;
            return i + 1;
        }

        internal int ParagraphEnd(int pos)
        {
            int i = pos;
            while (i < text.Length && text[i] != '\r') i++;
            return Math.Min(i + 1, text.Length);
        }

        /// <summary>The paragraph marks (index of each \r) of the paragraphs that [start, end) touches.</summary>
        internal List<int> Marks(int start, int end)
        {
            var marks = new List<int>();
            for (int i = ParagraphStart(start); i < text.Length; i = ParagraphEnd(i))
            {
                marks.Add(ParagraphEnd(i) - 1);
                if (ParagraphEnd(i) >= end) break;
            }
            return marks;
        }

        public object Get(int pos, string key) => pos < attrs.Count && attrs[pos].TryGetValue(key, out object v) ? v : null;
        public IReadOnlyDictionary<string, object> Settings(int pos) => pos >= 0 && pos < attrs.Count ? attrs[pos] : new Dictionary<string, object>();
    }

    public class CommentClass : Comment
    {
        public Range Scope { get; internal set; }
        public string Text { get; internal set; }
        public string Author { get; set; }
    }

    class CommentsClass : Comments
    {
        readonly DocumentClass doc;
        public CommentsClass(DocumentClass doc) { this.doc = doc; }
        public int Count => doc.comments.Count;
        public Comment Add(Range Range, ref object Text) => Add(Range, Text);
        public Comment Add(Range Range, object Text)
        {
            // Author stays null until it is set; Word fills it with the user name when a comment
            // is added.
            var c = new CommentClass { Scope = new RangeClass(doc, Range.Start, Range.End), Text = Convert.ToString(Text) };
            doc.comments.Add(c);
            return c;
        }
    }

    /// <summary>Reads and writes one named attribute over characters [start, end) or over their paragraphs.</summary>
    public abstract class Attributes
    {
        internal DocumentClass doc;
        internal int start, end;
        internal bool paragraphLevel;
        protected T Get<T>(string key)
        {
            // Reads only the first character, or the first paragraph's mark, and gives 0 or null
            // for a value never set; Word reports the range's actual formatting, and wdUndefined
            // (9999999) when it is mixed.
            int pos = paragraphLevel ? doc.Marks(start, end)[0] : start;
            object v = doc.Get(pos, key);
            return v == null ? default(T) : (T)v;
        }
        protected void Set(string key, object value)
        {
            IEnumerable<int> at = paragraphLevel ? doc.Marks(start, end) : Enumerable.Range(start, Math.Max(0, Math.Min(end, doc.attrs.Count) - start));
            foreach (int i in at) doc.attrs[i][key] = value;
        }
    }

    public class RangeClass : Attributes, Range
    {
        public RangeClass(DocumentClass doc, int start, int end)
        {
            this.doc = doc; this.start = start; this.end = end;
            doc.Track(this);
        }
        public int Start => start;
        public int End => end;
        public string Text => doc.text.ToString(start, end - start);
        public Characters Characters => new CharactersClass(doc, start, end);
        public Paragraphs Paragraphs => new ParagraphsClass(doc, start, end);
        public Font Font => new FontClass { doc = doc, start = start, end = end };
        public Shading Shading => new ShadingClass { doc = doc, start = start, end = end };
        public ParagraphFormat ParagraphFormat => new ParagraphFormatClass { doc = doc, start = start, end = end, paragraphLevel = true };
        public OMaths OMaths => Empty.Instance;
        public Tables Tables => Empty.Instance;
        public InlineShapes InlineShapes => Empty.Instance;
        public Hyperlinks Hyperlinks => Empty.Instance;
        public WdTextOrientation Orientation
        {
            get => new ParagraphFormatClass { doc = doc, start = start, end = end, paragraphLevel = true }.Orientation;
            set => new ParagraphFormatClass { doc = doc, start = start, end = end, paragraphLevel = true }.Orientation = value;
        }
        public void InsertBefore(string Text) => doc.Insert(start, Text, this);
    }

    class CharactersClass : Characters
    {
        readonly DocumentClass doc; readonly int start, end;
        public CharactersClass(DocumentClass doc, int start, int end) { this.doc = doc; this.start = start; this.end = end; }
        public int Count => end - start;
        public Range this[int Index]
        {
            get
            {
                // An index out of range throws ArgumentOutOfRangeException here; Word throws a
                // COMException for a missing collection member.
                if (Index < 1 || Index > Count) throw new ArgumentOutOfRangeException(nameof(Index));
                return new RangeClass(doc, start + Index - 1, start + Index);
            }
        }
    }

    class ParagraphsClass : Paragraphs
    {
        readonly DocumentClass doc; readonly int start, end;
        public ParagraphsClass(DocumentClass doc, int start, int end) { this.doc = doc; this.start = start; this.end = end; }
        /// <summary>
        /// A document built from no paragraphs has empty text and no paragraphs here; a Word
        /// document always ends with a paragraph mark, so it has at least one.
        /// </summary>
        public int Count => doc.text.Length == 0 ? 0 : doc.Marks(start, end).Count;
        public IEnumerator GetEnumerator()
        {
            if (doc.text.Length == 0) yield break;
            foreach (int mark in doc.Marks(start, end)) yield return new ParagraphClass(doc, mark);
        }
    }

    /// <summary>A paragraph follows its mark, so text inserted at its start stays inside it.</summary>
    class ParagraphClass : Paragraph
    {
        readonly RangeClass mark;
        public ParagraphClass(DocumentClass doc, int mark) { this.mark = new RangeClass(doc, mark, mark + 1); }
        public Range Range => new RangeClass(mark.doc, mark.doc.ParagraphStart(mark.start), mark.end);
        ParagraphFormatClass Format => new ParagraphFormatClass { doc = mark.doc, start = mark.start, end = mark.end, paragraphLevel = true };
        public float FirstLineIndent { get => Format.FirstLineIndent; set => Format.FirstLineIndent = value; }
        public float CharacterUnitFirstLineIndent { get => Format.CharacterUnitFirstLineIndent; set => Format.CharacterUnitFirstLineIndent = value; }
    }

    class SectionClass : Section
    {
        readonly DocumentClass doc;
        public SectionClass(DocumentClass doc, PageSetup pageSetup) { this.doc = doc; PageSetup = pageSetup; }
        public PageSetup PageSetup { get; }
        public Range Range => new RangeClass(doc, 0, doc.text.Length);
    }

    class PageSetupClass : PageSetup, TextColumns
    {
        public TextColumns TextColumns => this;
        public WdLayoutMode LayoutMode { get; set; }
        public float CharsLine { get; set; }
        public float LinesPage { get; set; }
        public void SetCount(int NumColumns) => Count = NumColumns;
        public int Count { get; private set; } = 1;
        public int EvenlySpaced { get; set; }
        public int LineBetween { get; set; }
    }

    class ShadingClass : Attributes, Shading
    {
        /// <summary>
        /// An unset shading color reads 0, which Word names wdColorBlack; Word reports unshaded
        /// text as wdColorAutomatic.
        /// </summary>
        public WdColor BackgroundPatternColor { get => Get<WdColor>("Shading.Background"); set => Set("Shading.Background", value); }
        public WdColor ForegroundPatternColor { get => Get<WdColor>("Shading.Foreground"); set => Set("Shading.Foreground", value); }
        public WdTextureIndex Texture { get => Get<WdTextureIndex>("Shading.Texture"); set => Set("Shading.Texture", value); }
    }

    class FontClass : Attributes, Font
    {
        public Shading Shading => new ShadingClass { doc = doc, start = start, end = end };
        public string NameFarEast { get => Get<string>("Font.NameFarEast"); set => Set("Font.NameFarEast", value); }
        public string NameAscii { get => Get<string>("Font.NameAscii"); set => Set("Font.NameAscii", value); }
        public string NameOther { get => Get<string>("Font.NameOther"); set => Set("Font.NameOther", value); }
        public string Name { get => Get<string>("Font.Name"); set => Set("Font.Name", value); }
        /// <summary>
        /// An unset size reads 0 here; in Word every character has a font size.
        /// </summary>
        public float Size { get => Get<float>("Font.Size"); set => Set("Font.Size", value); }
        public int Bold { get => Get<int>("Font.Bold"); set => Set("Font.Bold", value); }
        public int Italic { get => Get<int>("Font.Italic"); set => Set("Font.Italic", value); }
        public int StrikeThrough { get => Get<int>("Font.StrikeThrough"); set => Set("Font.StrikeThrough", value); }
        public int DoubleStrikeThrough { get => Get<int>("Font.DoubleStrikeThrough"); set => Set("Font.DoubleStrikeThrough", value); }
        public int Outline { get => Get<int>("Font.Outline"); set => Set("Font.Outline", value); }
        public int Emboss { get => Get<int>("Font.Emboss"); set => Set("Font.Emboss", value); }
        public int Shadow { get => Get<int>("Font.Shadow"); set => Set("Font.Shadow", value); }
        public int Hidden { get => Get<int>("Font.Hidden"); set => Set("Font.Hidden", value); }
        public int SmallCaps { get => Get<int>("Font.SmallCaps"); set => Set("Font.SmallCaps", value); }
        public int AllCaps { get => Get<int>("Font.AllCaps"); set => Set("Font.AllCaps", value); }
        /// <summary>
        /// An unset color reads 0, which is wdColorBlack, while Word reports unformatted text as
        /// wdColorAutomatic.
        /// </summary>
        public WdColor Color { get => Get<WdColor>("Font.Color"); set => Set("Font.Color", value); }
        public int Engrave { get => Get<int>("Font.Engrave"); set => Set("Font.Engrave", value); }
        public float Spacing { get => Get<float>("Font.Spacing"); set => Set("Font.Spacing", value); }
        public int Scaling { get => Get<int>("Font.Scaling"); set => Set("Font.Scaling", value); }
        public int Position { get => Get<int>("Font.Position"); set => Set("Font.Position", value); }
    }

    class ParagraphFormatClass : Attributes, ParagraphFormat
    {
        public WdTextOrientation Orientation { get => Get<WdTextOrientation>("Orientation"); set => Set("Orientation", value); }
        public float SpaceBefore { get => Get<float>("SpaceBefore"); set => Set("SpaceBefore", value); }
        public int SpaceBeforeAuto { get => Get<int>("SpaceBeforeAuto"); set => Set("SpaceBeforeAuto", value); }
        public float SpaceAfter { get => Get<float>("SpaceAfter"); set => Set("SpaceAfter", value); }
        public int SpaceAfterAuto { get => Get<int>("SpaceAfterAuto"); set => Set("SpaceAfterAuto", value); }
        public WdLineSpacing LineSpacingRule { get => Get<WdLineSpacing>("LineSpacingRule"); set => Set("LineSpacingRule", value); }
        public float LineSpacing { get => Get<float>("LineSpacing"); set => Set("LineSpacing", value); }
        public int WordWrap { get => Get<int>("WordWrap"); set => Set("WordWrap", value); }
        public WdParagraphAlignment Alignment { get => Get<WdParagraphAlignment>("Alignment"); set => Set("Alignment", value); }
        public int WidowControl { get => Get<int>("WidowControl"); set => Set("WidowControl", value); }
        public int KeepWithNext { get => Get<int>("KeepWithNext"); set => Set("KeepWithNext", value); }
        public int KeepTogether { get => Get<int>("KeepTogether"); set => Set("KeepTogether", value); }
        public int PageBreakBefore { get => Get<int>("PageBreakBefore"); set => Set("PageBreakBefore", value); }
        public int NoLineNumber { get => Get<int>("NoLineNumber"); set => Set("NoLineNumber", value); }
        public int Hyphenation { get => Get<int>("Hyphenation"); set => Set("Hyphenation", value); }
        public float FirstLineIndent { get => Get<float>("FirstLineIndent"); set => Set("FirstLineIndent", value); }
        public WdOutlineLevel OutlineLevel { get => Get<WdOutlineLevel>("OutlineLevel"); set => Set("OutlineLevel", value); }
        public float CharacterUnitLeftIndent { get => Get<float>("CharacterUnitLeftIndent"); set => Set("CharacterUnitLeftIndent", value); }
        public float CharacterUnitRightIndent { get => Get<float>("CharacterUnitRightIndent"); set => Set("CharacterUnitRightIndent", value); }
        public float CharacterUnitFirstLineIndent { get => Get<float>("CharacterUnitFirstLineIndent"); set => Set("CharacterUnitFirstLineIndent", value); }
        public float LineUnitBefore { get => Get<float>("LineUnitBefore"); set => Set("LineUnitBefore", value); }
        public float LineUnitAfter { get => Get<float>("LineUnitAfter"); set => Set("LineUnitAfter", value); }
        public int AutoAdjustRightIndent { get => Get<int>("AutoAdjustRightIndent"); set => Set("AutoAdjustRightIndent", value); }
        public int DisableLineHeightGrid { get => Get<int>("DisableLineHeightGrid"); set => Set("DisableLineHeightGrid", value); }
        public int FarEastLineBreakControl { get => Get<int>("FarEastLineBreakControl"); set => Set("FarEastLineBreakControl", value); }
        public int HangingPunctuation { get => Get<int>("HangingPunctuation"); set => Set("HangingPunctuation", value); }
        public int HalfWidthPunctuationOnTopOfLine { get => Get<int>("HalfWidthPunctuationOnTopOfLine"); set => Set("HalfWidthPunctuationOnTopOfLine", value); }
        public int AddSpaceBetweenFarEastAndAlpha { get => Get<int>("AddSpaceBetweenFarEastAndAlpha"); set => Set("AddSpaceBetweenFarEastAndAlpha", value); }
        public int AddSpaceBetweenFarEastAndDigit { get => Get<int>("AddSpaceBetweenFarEastAndDigit"); set => Set("AddSpaceBetweenFarEastAndDigit", value); }
        public WdBaselineAlignment BaseLineAlignment { get => Get<WdBaselineAlignment>("BaseLineAlignment"); set => Set("BaseLineAlignment", value); }
    }

    class SelectionClass : Selection, Find, Replacement
    {
        readonly DocumentClass doc;
        public SelectionClass(DocumentClass doc) { this.doc = doc; }
        /// <summary>
        /// Start and End are plain numbers that the document does not track, so text inserted
        /// before the selection does not move it, as it would in Word.
        /// </summary>
        public int Start { get; set; }
        public int End { get; set; }
        public void WholeStory() { Start = 0; End = doc.text.Length; }
        public Find Find => this;
        public Font Font => new FontClass { doc = doc, start = Start, end = End };
        public ParagraphFormat ParagraphFormat => new ParagraphFormatClass { doc = doc, start = Start, end = End, paragraphLevel = true };

        string findText, replaceText;
        /// <summary>
        /// Does nothing, since no formatting is ever searched for here; in Word it clears the
        /// find's formatting criteria.
        /// </summary>
        public void ClearFormatting() { }
        string Find.Text { get => findText; set => findText = value; }
        string Replacement.Text { get => replaceText; set => replaceText = value; }
        public Replacement Replacement => this;
        /// <summary>
        /// These are stored but never read by Execute; Word applies them when searching.
        /// </summary>
        public bool MatchFuzzy { get; set; }
        public bool Forward { get; set; }

        /// <summary>
        /// Only ^l (line break) and ^p (paragraph mark) are translated; Word knows many more
        /// special codes, such as ^t for a tab.
        /// </summary>
        static string Special(object code) => Convert.ToString(code).Replace("^l", "\v").Replace("^p", "\r");

        /// <summary>Replace-all of one character by another inside the selection (the codes ^l and ^p).</summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            // Only FindText, ReplaceWith and Replace are read, and a null one falls back to
            // Find.Text or Replacement.Text; the case, whole-word, wildcard, direction and wrap
            // options are ignored, while Word honors them.
            string from = Special(FindText ?? findText), to = Special(ReplaceWith ?? replaceText);
            if (from.Length != 1 || to.Length != 1) throw new NotSupportedException("the stand-in replaces one character by one");
            bool found = false;
            for (int i = Start; i < Math.Min(End, doc.text.Length); i++)
            {
                if (doc.text[i] != from[0]) continue;
                // A new paragraph mark takes the format of the mark of the paragraph it splits, as in Word.
                if (to[0] == '\r') doc.attrs[i] = new Dictionary<string, object>(doc.attrs[doc.ParagraphEnd(i) - 1]);
                doc.text[i] = to[0];
                found = true;
                // Only a boxed WdReplace.wdReplaceAll replaces every match; any other value,
                // wdReplaceNone included, replaces the first match and stops, whereas Word
                // replaces nothing for wdReplaceNone.
                if (!(Replace is WdReplace r && r == WdReplace.wdReplaceAll)) break;
            }
            return found;
        }
    }

    /// <summary>The document's empty collections: no notes, fields, controls, links, equations, tables or pictures.</summary>
    class Empty : Endnotes, Footnotes, TablesOfContents, Hyperlinks, Fields, ContentControls, OMaths, Tables, InlineShapes
    {
        public static readonly Empty Instance = new Empty();
        public int Count => 0;
        public IEnumerator GetEnumerator() { yield break; }
        Endnote WordCollection<Endnote>.this[int Index] => throw new ArgumentOutOfRangeException(nameof(Index));
        Footnote WordCollection<Footnote>.this[int Index] => throw new ArgumentOutOfRangeException(nameof(Index));
        Hyperlink WordCollection<Hyperlink>.this[int Index] => throw new ArgumentOutOfRangeException(nameof(Index));
        TableOfContents WordCollection<TableOfContents>.this[int Index] => throw new ArgumentOutOfRangeException(nameof(Index));
        Field WordCollection<Field>.this[int Index] => throw new ArgumentOutOfRangeException(nameof(Index));
        ContentControl WordCollection<ContentControl>.this[int Index] => throw new ArgumentOutOfRangeException(nameof(Index));
    }

    static class CollectionExtensions
    {
        class Items : Sections, StoryRanges
        {
            public IEnumerable list;
            public IEnumerator GetEnumerator() => list.GetEnumerator();
        }
        public static T AsCollection<T>(this IEnumerable list) where T : class => new Items { list = list } as T;
    }
}
