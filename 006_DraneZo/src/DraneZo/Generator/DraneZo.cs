/*
 * Declares the obsolete generator types for page headers and footers, headings, HTML conversion
 * settings and hyperlinks, so any use of them draws a compiler warning. HeaderFooter and Heading
 * take their text settings either from fixed defaults or from a Section, and their clone methods
 * build a fresh object through the parameterless constructor and then copy settings across.
 * HtmlInfo holds page, margin, encoding and table settings for HTML input and resolves resource
 * paths against a base path. Hyperlink holds link targets plus a lazily created list of link
 * actions, which its copy methods duplicate as a new list holding the same action objects.
 */
namespace DraneZo.Generator {
    [System.Obsolete("DraneZo.Generator namespace is obsolete")]
    public class HeaderFooter {
        internal float layoutHeight;
        private Paragraphs paragraphs;
        private bool isFirstPageOnly;
        private bool isLastPageOnly;
        private bool isSubsequentPagesOnly;
        /// <summary>
        /// These internal layout fields (height, offset, pending and laid-out paragraphs, and the
        /// laid-out, rendered and measured flags) are not copied by CompleteClone or
        /// CompleteCloneAll, so every clone starts with null lists, false flags and zero values.
        /// </summary>
        internal Paragraphs layoutParagraphs;
        internal Paragraphs pendingParagraphs;
        internal bool isLaidOut;
        internal float layoutOffset;
        internal bool isRendered;
        internal bool isMeasured;
        private TextInfo textInfo = new TextInfo();
        private GraphInfo graphInfo = new GraphInfo();
        private MarginInfo margin = new MarginInfo();
        /// <summary>
        /// Starts at -1 rather than 0; both clone methods copy the value as it stands, the -1
        /// default included.
        /// </summary>
        private float distanceFromEdge = -1f;
        /// <summary>
        /// Gives a standalone header or footer fixed defaults: 12-point left-aligned fill text with
        /// no overline, strike-out or underline, zero character and word spacing, black text, and
        /// an unfilled 1-unit black line style with both dash lengths at 0. The font encoding and
        /// font name come from act.hvq lookups rather than literals. Both clone methods build their
        /// copies here, so any setting they do not copy keeps these values.
        /// </summary>
        public HeaderFooter() {
            this.TextInfo.CharSpace = 0f;
            this.TextInfo.FontEncoding = global::act.hvq(1640816224);
            this.TextInfo.IsFontEmbedded = false;
            this.TextInfo.FontName = global::act.hvq(1640912656);
            this.TextInfo.FontSize = 12f;
            this.TextInfo.IsOverline = false;
            this.TextInfo.Alignment = AlignmentType.Left;
            this.TextInfo.RenderingMode = RenderingMode.FillText;
            this.TextInfo.IsStrikeOut = false;
            this.TextInfo.IsUnderline = false;
            this.TextInfo.WordSpace = 0f;
            this.TextInfo.Color = new Color(System.Drawing.Color.Black);
            this.GraphInfo.DashLengthInBlack = 0f;
            this.GraphInfo.DashLengthInWhite = 0f;
            this.GraphInfo.IsFilled = false;
            this.GraphInfo.LineWidth = 1f;
            // These set members on the Color and FillColor objects that GraphInfo already holds
            // instead of assigning new objects, so both must be non-null right after the field
            // initializer creates GraphInfo.
            this.GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
            this.GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
            this.GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
            this.GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;
            // Starts with an empty paragraph collection, so Paragraphs is non-null unless a caller
            // later assigns null.
            this.Paragraphs = new Paragraphs();
        }
        /// <summary>
        /// Builds a header or footer that inherits its section's text look. Each text setting is
        /// copied field by field into this object's own TextInfo from the field initializer rather
        /// than taking the section's TextInfo object. Unlike the parameterless constructor it sets
        /// no colours directly. section must be non-null, because the first line dereferences it.
        /// </summary>
        public HeaderFooter(Section section) {
            this.TextInfo.Alignment = section.TextInfo.Alignment;
            this.TextInfo.CharSpace = section.TextInfo.CharSpace;
            this.TextInfo.FontEncoding = section.TextInfo.FontEncoding;
            this.TextInfo.IsUnicode = section.TextInfo.IsUnicode;
            this.TextInfo.TruetypeFontFileName = section.TextInfo.TruetypeFontFileName;
            this.TextInfo.IsFontEmbedded = section.TextInfo.IsFontEmbedded;
            this.TextInfo.FontSize = section.TextInfo.FontSize;
            this.TextInfo.FontName = section.TextInfo.FontName;
            this.TextInfo.TruetypeFontFileName = section.TextInfo.TruetypeFontFileName;
            this.TextInfo.IsUnicode = section.TextInfo.IsUnicode;
            this.TextInfo.IsTrueTypeFontBold = section.TextInfo.IsTrueTypeFontBold;
            this.TextInfo.IsTrueTypeFontItalic = section.TextInfo.IsTrueTypeFontItalic;
            this.TextInfo.IsOverline = section.TextInfo.IsOverline;
            this.TextInfo.RenderingMode = section.TextInfo.RenderingMode;
            this.TextInfo.IsStrikeOut = section.TextInfo.IsStrikeOut;
            this.TextInfo.IsUnderline = section.TextInfo.IsUnderline;
            this.TextInfo.WordSpace = section.TextInfo.WordSpace;
            // Runs after the field-by-field copies, so any field this call writes replaces the
            // value copied above. The graph settings are then passed to dmj.aadb together with the
            // section's own IsFilled flag.
            global::agr.igt(this.TextInfo, section.TextInfo);
            global::dmj.aadb(this.GraphInfo, section.GraphInfo, section.GraphInfo.IsFilled);
            this.Paragraphs = new Paragraphs();
        }
        public TextInfo TextInfo {
            get { return textInfo; }
            set { textInfo = value; }
        }
        public GraphInfo GraphInfo {
            get { return graphInfo; }
            set { graphInfo = value; }
        }
        public Paragraphs Paragraphs {
            get { return paragraphs; }
            set { paragraphs = value; }
        }
        public MarginInfo Margin {
            get { return margin; }
            set { margin = value; }
        }
        public float DistanceFromEdge {
            get { return distanceFromEdge; }
            set { distanceFromEdge = value; }
        }
        public bool IsFirstPageOnly {
            get { return isFirstPageOnly; }
            set { isFirstPageOnly = value; }
        }
        public bool IsLastPageOnly {
            get { return isLastPageOnly; }
            set { isLastPageOnly = value; }
        }
        public bool IsSubsequentPagesOnly {
            get { return isSubsequentPagesOnly; }
            set { isSubsequentPagesOnly = value; }
        }
        /// <summary>
        /// Builds a copy through the parameterless constructor and then copies the edge distance,
        /// the three page-selection flags and Clone() results of GraphInfo, Margin and TextInfo. If
        /// one of those three is null on the source, the copy keeps the constructor's default
        /// object instead of null. Paragraphs are rebuilt one by one through each paragraph's own
        /// CompleteClone, so the copy owns separate paragraph objects; a paragraph that matches
        /// none of the tested types is left out of the copy.
        /// </summary>
        public object CompleteClone() {
            var hfCopy = new HeaderFooter();
            hfCopy.DistanceFromEdge = this.DistanceFromEdge;
            if (this.GraphInfo != null)
                hfCopy.GraphInfo = this.GraphInfo.Clone() as GraphInfo;

            hfCopy.IsFirstPageOnly = this.IsFirstPageOnly;
            hfCopy.IsLastPageOnly = this.IsLastPageOnly;
            hfCopy.IsSubsequentPagesOnly = this.IsSubsequentPagesOnly;
            if (this.Margin != null)
                hfCopy.Margin = this.Margin.Clone() as MarginInfo;

            if (this.TextInfo != null)
                hfCopy.TextInfo = this.TextInfo.Clone() as TextInfo;

            // The copy already has an empty collection from its constructor; this replaces it with
            // another empty one before the loop fills it. The loop reads this.Paragraphs directly,
            // so a null collection on the source makes the foreach throw.
            if(this.Paragraphs != null)
                hfCopy.Paragraphs = new Paragraphs();

            foreach(Paragraph paragraph in this.Paragraphs) {
                // Heading derives from Text, so plain Text is tested with Heading excluded;
                // otherwise a heading would be cloned through Text.CompleteClone and lose its
                // heading-specific settings. Example: a Heading fails the first test and is cloned
                // by the Heading branch.
                if(paragraph is Text && !(paragraph is Heading)) {
                    var text = paragraph as Text;
                    hfCopy.Paragraphs.Add(text.CompleteClone() as Text);
                }
                else if(paragraph is Heading) {
                    var heading = paragraph as Heading;
                    hfCopy.Paragraphs.Add(heading.CompleteClone() as Heading);
                }
                else if(paragraph is Graph) {
                    var graph = paragraph as Graph;
                    hfCopy.Paragraphs.Add(graph.CompleteClone() as Graph);
                }
                else if(paragraph is Image) {
                    var image = paragraph as Image;
                    hfCopy.Paragraphs.Add(image.CompleteClone() as Image);
                }
                else if(paragraph is Table) {
                    var table = paragraph as Table;
                    hfCopy.Paragraphs.Add(table.CompleteClone() as Table);
                }
                if(paragraph is FloatingBox) {
                    var floatingBox = paragraph as FloatingBox;
                    hfCopy.Paragraphs.Add(floatingBox.CompleteClone() as FloatingBox);
                }
            }
            return hfCopy;
        }

        /// <summary>
        /// Makes the same copy as CompleteClone: same settings, same null handling for GraphInfo,
        /// Margin and TextInfo, and the same per-type paragraph cloning. Here every type test,
        /// FloatingBox included, belongs to one if/else chain, so each source paragraph adds at
        /// most one clone to the copy.
        /// </summary>
        public object CompleteCloneAll() {
            var hfCopy = new HeaderFooter();
            hfCopy.DistanceFromEdge = this.DistanceFromEdge;
            if(this.GraphInfo != null)
                hfCopy.GraphInfo = this.GraphInfo.Clone() as GraphInfo;

            hfCopy.IsFirstPageOnly = this.IsFirstPageOnly;
            hfCopy.IsLastPageOnly = this.IsLastPageOnly;
            hfCopy.IsSubsequentPagesOnly = this.IsSubsequentPagesOnly;
            if(this.Margin != null)
                hfCopy.Margin = this.Margin.Clone() as MarginInfo;

            if(this.TextInfo != null)
                hfCopy.TextInfo = this.TextInfo.Clone() as TextInfo;

            if(this.Paragraphs != null)
                hfCopy.Paragraphs = new Paragraphs();

            foreach(Paragraph paragraph in this.Paragraphs) {
                if(paragraph is Text && !(paragraph is Heading)) {
                    var text = paragraph as Text;
                    hfCopy.Paragraphs.Add(text.CompleteClone() as Text);
                }
                else if(paragraph is Heading) {
                    var heading = paragraph as Heading;
                    hfCopy.Paragraphs.Add(heading.CompleteClone() as Heading);
                }
                else if(paragraph is Graph) {
                    var graph = paragraph as Graph;
                    hfCopy.Paragraphs.Add(graph.CompleteClone() as Graph);
                }
                else if(paragraph is Image) {
                    var image = paragraph as Image;
                    hfCopy.Paragraphs.Add(image.CompleteClone() as Image);
                }
                else if(paragraph is Table) {
                    var table = paragraph as Table;
                    hfCopy.Paragraphs.Add(table.CompleteClone() as Table);
                }
                else if(paragraph is FloatingBox) {
                    var floatingBox = paragraph as FloatingBox;
                    hfCopy.Paragraphs.Add(floatingBox.CompleteClone() as FloatingBox);
                }
            }
            return hfCopy;
        }
    }
    /// <summary>
    /// A Text paragraph that also carries heading settings: level, a label or bullet with its own
    /// font, colour, width and alignment, numbering options and a table-of-contents target.
    /// </summary>
    [System.Obsolete("DraneZo.Generator namespace is obsolete")]
    public class Heading : Text {
        private bool isCreatedByFactory;
        private bool isCopy;
        private bool isAutoHyphenated = true;
        private global::cpi headingInfo = new global::cpi();
        /// <summary>
        /// A level of -1 means none was given; only the public constructor, Create and the two
        /// clone methods set it.
        /// </summary>
        private int level = -1;
        private string label;
        private string labelText;
        /// <summary>
        /// Matches the 30 that both constructors assign through LabelWidth.
        /// </summary>
        private float labelWidth = 30f;
        private float bulletOffset;
        /// <summary>
        /// Label and bullet colours start as two separate Color objects built from the same act.hvq
        /// value; after any set of LabelColor or BulletColor both fields refer to one object.
        /// </summary>
        private Color labelColor = new Color(global::act.hvq(1640811170));
        private AlignmentType labelAlignment;
        private Color bulletColor = new Color(global::act.hvq(1640811170));
        private AlignmentType bulletAlignment;
        private bool isLabelBold;
        private bool isLabelItalic;
        private bool isLabelUnderline;
        private string labelFontName;
        private float labelFontSize;
        private bool isAutoSequence;
        private Pdf pdf;
        private HeadingType headingType;
        private string userLabel;
        private Image imageLabel;
        private string labelPattern;
        private Heading parentHeading;
        private string bulletFontName;
        private bool isBulletUnicode;
        private string bulletTtfFile;
        /// <summary>
        /// Numbering and prefixing are on by default, and startNumber starts at -1, which no shown
        /// code treats in any special way.
        /// </summary>
        private bool isNumbered = true;
        private int startNumber = -1;
        private bool isPrefixed = true;
        private Color backColorInToc;
        private ListSection toc;
        internal bool isProcessed;
        internal float layoutLeft;
        internal float layoutTop;
        internal bool isLayoutDone;
        /// <summary>
        /// Used by Clone and CompleteClone. It applies the same fixed text defaults as
        /// HeaderFooter's parameterless constructor, sets LabelWidth to 30 and gives the heading an
        /// empty Segments collection. A heading built here is never marked as factory-made, so
        /// GetEffectiveLevel reports 1 for it.
        /// </summary>
        internal Heading() {
            this.TextInfo.CharSpace = 0f;
            this.TextInfo.FontEncoding = global::act.hvq(1640816224);
            this.TextInfo.IsFontEmbedded = false;
            this.TextInfo.FontName = global::act.hvq(1640912656);
            this.TextInfo.FontSize = 12f;
            this.TextInfo.IsOverline = false;
            this.TextInfo.Alignment = AlignmentType.Left;
            this.TextInfo.RenderingMode = RenderingMode.FillText;
            this.TextInfo.IsStrikeOut = false;
            this.TextInfo.IsUnderline = false;
            this.TextInfo.WordSpace = 0f;
            this.LabelWidth = 30f;
            this.TextInfo.Color = new Color(System.Drawing.Color.Black);
            this.Segments = new Segments();
        }
        /// <summary>
        /// Builds a heading that inherits its section's text settings, first-line indent and
        /// spacing. The order is: copy the fields, run agr.igt so it can override them, create
        /// Segments and pass this heading to it through adwx, then pass the section to adih, store
        /// pdf and finally the level. section must be non-null. Calling this constructor directly
        /// leaves isCreatedByFactory false; only Create sets it.
        /// </summary>
        public Heading(Pdf pdf, Section section, int level) {
            this.TextInfo.Alignment = section.TextInfo.Alignment;
            this.TextInfo.CharSpace = section.TextInfo.CharSpace;
            this.TextInfo.FontEncoding = section.TextInfo.FontEncoding;
            this.TextInfo.IsUnicode = section.TextInfo.IsUnicode;
            this.TextInfo.TruetypeFontFileName = section.TextInfo.TruetypeFontFileName;
            this.TextInfo.IsFontEmbedded = section.TextInfo.IsFontEmbedded;
            this.TextInfo.FontName = section.TextInfo.FontName;
            this.TextInfo.TruetypeFontFileName = section.TextInfo.TruetypeFontFileName;
            this.TextInfo.IsUnicode = section.TextInfo.IsUnicode;
            this.TextInfo.TruetypeFontFileName = section.TextInfo.TruetypeFontFileName;
            this.TextInfo.IsUnicode = section.TextInfo.IsUnicode;
            this.TextInfo.IsTrueTypeFontBold = section.TextInfo.IsTrueTypeFontBold;
            this.TextInfo.IsTrueTypeFontItalic = section.TextInfo.IsTrueTypeFontItalic;
            this.TextInfo.IsOverline = section.TextInfo.IsOverline;
            this.TextInfo.RenderingMode = section.TextInfo.RenderingMode;
            this.TextInfo.FontSize = section.TextInfo.FontSize;
            this.TextInfo.IsStrikeOut = section.TextInfo.IsStrikeOut;
            this.TextInfo.IsUnderline = section.TextInfo.IsUnderline;
            this.TextInfo.WordSpace = section.TextInfo.WordSpace;
            this.FirstLineIndent = section.FirstLineIndent;
            this.IsSpaced = section.IsSpaced;
            this.LabelWidth = 30f;
            global::agr.igt(this.TextInfo, section.TextInfo);
            this.Segments = new Segments();
            this.Segments.adwx((Text)this);
            this.adih(section);
            this.SetPdf(pdf);
            this.Level = level;
        }
        internal bool IsCreatedByFactory() {
            return this.isCreatedByFactory;
        }
        /// <summary>
        /// Returns the stored Level only for headings made by Create; all other headings, clones
        /// among them, count as level 1. Example: Create(pdf, s, 3) gives 3, while new Heading(pdf,
        /// s, 3) gives 1. The int level is widened to float.
        /// </summary>
        internal float GetEffectiveLevel() {
            return this.IsCreatedByFactory() ? this.Level : 1;
        }
        /// <summary>
        /// The only path that marks a heading as factory-made, which is what lets GetEffectiveLevel
        /// report its real level.
        /// </summary>
        internal static Heading Create(Pdf pdf, Section section, int level) {
            var heading = new Heading(pdf, section, level);
            heading.isCreatedByFactory = true;
            return heading;
        }
        internal bool IsCopy() {
            return this.isCopy;
        }
        /// <summary>
        /// Clone and CompleteClone set this to true on every copy they make; the parameterless and
        /// public constructors leave it false.
        /// </summary>
        internal void SetIsCopy(bool value) {
            this.isCopy = value;
        }
        public bool IsAutoHyphenated {
            get { return this.isAutoHyphenated; }
            set { this.isAutoHyphenated = value; }
        }
        internal global::cpi GetHeadingInfo() {
            return this.headingInfo;
        }
        internal void SetHeadingInfo(global::cpi value) {
            this.headingInfo = value;
        }
        public int Level {
            get { return this.level; }
            set { this.level = value; }
        }
        public string Label {
            get { return this.label; }
            set { this.label = value; }
        }
        internal string GetLabelText() {
            return this.labelText;
        }
        internal void SetLabelText(string value) {
            this.labelText = value;
        }
        /// <summary>
        /// Stores the absolute value, so assigning -12 leaves 12; 0 is kept as 0.
        /// </summary>
        public float LabelWidth {
            get { return this.labelWidth; }
            set {
                this.labelWidth = value;
                if(this.labelWidth < 0)
                    this.labelWidth *= -1;
            }
        }
        public float BulletOffset {
            get { return this.bulletOffset; }
            set { this.bulletOffset = value; }
        }
        /// <summary>
        /// The label and bullet colours are one setting under two names: setting either property
        /// writes both fields, so whichever was set last wins for both.
        /// </summary>
        public Color LabelColor {
            get { return this.labelColor; }
            set {
                this.labelColor = value;
                this.bulletColor = value;
            }
        }
        /// <summary>
        /// Like the colours, label and bullet alignment are written together by either setter, so
        /// the two can never differ after a set.
        /// </summary>
        public AlignmentType LabelAlignment {
            get { return this.labelAlignment; }
            set {
                this.labelAlignment = value;
                this.bulletAlignment = value;
            }
        }
        public AlignmentType BulletAlignment {
            get { return this.bulletAlignment; }
            set {
                this.bulletAlignment = value;
                this.labelAlignment = value;
            }
        }
        public Color BulletColor {
            get { return this.bulletColor; }
            set {
                this.bulletColor = value;
                this.labelColor = value;
            }
        }
        public bool IsLabelBold {
            get { return this.isLabelBold; }
            set { this.isLabelBold = value; }
        }
        public bool IsLabelItalic {
            get { return this.isLabelItalic; }
            set { this.isLabelItalic = value; }
        }
        public bool IsLabelUnderline {
            get { return this.isLabelUnderline; }
            set { this.isLabelUnderline = value; }
        }
        /// <summary>
        /// If the value equals one of three names from act.hvq lookups, it goes to BulletFontName
        /// and labelFontName keeps its old value, so reading LabelFontName right after such a set
        /// does not return the value just assigned. Any other value, null included, is stored as
        /// the label font.
        /// </summary>
        public string LabelFontName {
            get { return this.labelFontName; }
            set {
                if(value == global::act.hvq(1640912422) || value == global::act.hvq(1640912452) ||
                    value == global::act.hvq(1640811190))
                    this.BulletFontName = value;
                else this.labelFontName = value;
            }
        }
        public float LabelFontSize {
            get { return this.labelFontSize; }
            set { this.labelFontSize = value; }
        }
        public bool IsAutoSequence {
            get { return this.isAutoSequence; }
            set { this.isAutoSequence = value; }
        }
        internal Pdf GetPdf() {
            return this.pdf;
        }
        internal void SetPdf(Pdf value) {
            this.pdf = value;
        }
        public HeadingType HeadingType {
            get { return this.headingType; }
            set { this.headingType = value; }
        }
        /// <summary>
        /// Also sets the internal label text, so GetLabelText returns the user label from then on
        /// until SetLabelText is called again.
        /// </summary>
        public string UserLabel {
            get { return this.userLabel; }
            set {
                this.userLabel = value;
                this.SetLabelText(value);
            }
        }
        public Image ImageLabel {
            get { return this.imageLabel; }
            set { this.imageLabel = value; }
        }
        public string LabelPattern {
            get { return this.labelPattern; }
            set { this.labelPattern = value; }
        }
        internal Heading GetParentHeading() {
            return this.parentHeading;
        }
        internal void SetParentHeading(Heading value) {
            this.parentHeading = value;
        }
        public string BulletFontName {
            get { return this.bulletFontName; }
            set { this.bulletFontName = value; }
        }
        public bool IsBulletUnicode {
            get { return this.isBulletUnicode; }
            set { this.isBulletUnicode = value; }
        }
        /// <summary>
        /// Reads and writes the same field as IsBulletUnicode; the two properties cannot hold
        /// different values.
        /// </summary>
        public bool IsLabelUnicode {
            get { return this.isBulletUnicode; }
            set { this.isBulletUnicode = value; }
        }
        public string BulletTTFFile {
            get { return this.bulletTtfFile; }
            set { this.bulletTtfFile = value; }
        }
        internal bool IsNumbered() {
            return this.isNumbered;
        }
        internal void SetIsNumbered(bool value) {
            this.isNumbered = value;
        }
        public int StartNumber {
            get { return this.startNumber; }
            set { this.startNumber = value; }
        }
        public bool IsPrefixed {
            get { return this.isPrefixed; }
            set { this.isPrefixed = value; }
        }
        public Color BackColorInTOC {
            get { return this.backColorInToc; }
            set { this.backColorInToc = value; }
        }
        public ListSection TOC {
            get { return this.toc; }
            set { this.toc = value; }
        }
        /// <summary>
        /// Builds a copy through the internal constructor, marks it as a copy and copies the
        /// heading settings. Label and bullet colours, Margin and TextInfo are cloned, while the
        /// Pdf, BackColorInTOC and the font names are shared or copied by reference. Segments are
        /// not copied, so the copy has the empty collection from the constructor, and TOC is not
        /// copied at all. Margin and TextInfo must be non-null, because Clone() is called on them
        /// without a check.
        /// </summary>
        public object Clone() {
            var headingCopy = new Heading();
            headingCopy.IsNeedRepeating = this.IsNeedRepeating;
            headingCopy.startNumber = this.startNumber;
            headingCopy.SetIsCopy(true);
            headingCopy.isAutoHyphenated = this.isAutoHyphenated;
            headingCopy.FirstLineIndent = this.FirstLineIndent;
            if(this.GetLabelText() != null)
                headingCopy.SetLabelText(this.GetLabelText());

            headingCopy.HeadingType = this.HeadingType;
            headingCopy.IsAlignedByWord = this.IsAlignedByWord;
            headingCopy.IsAutoSequence = this.IsAutoSequence;
            headingCopy.IsFirstParagraph = this.IsFirstParagraph;
            headingCopy.IsSpaced = this.IsSpaced;
            headingCopy.Label = this.Label;
            // Because the alignment and colour setters write both fields, the later assignment of
            // each pair decides both. Here the copy ends with the source's LabelAlignment and with
            // a clone of the source's LabelColor for both label and bullet.
            headingCopy.BulletAlignment = this.BulletAlignment;
            headingCopy.LabelAlignment = this.LabelAlignment;
            if(this.BulletColor == null)
                headingCopy.BulletColor = null;
            else
                headingCopy.BulletColor = (Color)this.BulletColor.acri();

            if(this.LabelColor == null)
                headingCopy.LabelColor = null;
            else
                headingCopy.LabelColor = (Color)this.LabelColor.acri();

            headingCopy.BulletFontName = this.BulletFontName;
            headingCopy.IsLabelBold = this.IsLabelBold;
            headingCopy.IsLabelItalic = this.IsLabelItalic;
            headingCopy.IsLabelUnderline = this.IsLabelUnderline;
            headingCopy.LabelFontSize = this.LabelFontSize;
            headingCopy.LabelFontName = this.LabelFontName;
            headingCopy.__n831c4fcc519f71c92e4faf56((global::cpg)((Paragraph)this).__n831c4fcc519f71c92e4faf56().Clone());
            headingCopy.adii(this.akca());
            headingCopy.adij(this.akcd());
            headingCopy.TextWidth = this.TextWidth;
            headingCopy.LabelWidth = this.LabelWidth;
            // The processed and layout-done flags and the layout position are carried over, so a
            // copy of an already laid-out heading keeps those values.
            headingCopy.isProcessed = this.isProcessed;
            headingCopy.IsDisabled = this.IsDisabled;
            headingCopy.LabelWidth = this.LabelWidth;
            headingCopy.Level = this.Level;
            headingCopy.Margin = this.Margin.Clone() as MarginInfo;
            headingCopy.SetPdf(this.GetPdf());
            headingCopy.adih(this.akbv());
            headingCopy.TextInfo = this.TextInfo.Clone() as TextInfo;
            headingCopy.BulletFontName = this.BulletFontName;
            headingCopy.IsBulletUnicode = this.IsBulletUnicode;
            headingCopy.BulletTTFFile = this.BulletTTFFile;
            // Runs after the label text copy above; when the source has a user label, the
            // UserLabel setter writes it into the label text again, replacing what was copied.
            if(this.UserLabel != null)
                headingCopy.UserLabel = this.UserLabel;

            // The copy's ID is the source ID with a suffix from an act.hvq lookup appended,
            // whereas CompleteClone keeps the ID unchanged. A null ID stays null.
            if(this.ID != null)
                headingCopy.ID = this.ID + global::act.hvq(1640801694);

            headingCopy.IsKeptTogether = this.IsKeptTogether;
            headingCopy.IsKeptWithNext = this.IsKeptWithNext;
            headingCopy.IsInList = this.IsInList;
            headingCopy.SetIsNumbered(this.IsNumbered());
            headingCopy.StartNumber = this.StartNumber;
            headingCopy.layoutLeft = this.layoutLeft;
            headingCopy.layoutTop = this.layoutTop;
            headingCopy.isLayoutDone = this.isLayoutDone;
            headingCopy.aefq(this.aefx());
            headingCopy.BackColorInTOC = BackColorInTOC;
            return headingCopy;
        }

        /// <summary>
        /// Makes the same copy as Clone with two differences: the ID is copied unchanged, and each
        /// Segment is rebuilt through its own CompleteClone and appended to the copy's empty
        /// Segments, so the copy owns its segments. The startNumber field is copied at the top,
        /// which gives the same result as the StartNumber assignment in Clone.
        /// </summary>
        public object CompleteClone() {
            var headingCopy = new Heading();
            headingCopy.IsNeedRepeating = this.IsNeedRepeating;
            headingCopy.startNumber = this.startNumber;
            headingCopy.SetIsCopy(true);
            headingCopy.isAutoHyphenated = this.isAutoHyphenated;
            headingCopy.FirstLineIndent = this.FirstLineIndent;
            if(this.GetLabelText() != null)
                headingCopy.SetLabelText(this.GetLabelText());

            headingCopy.HeadingType = this.HeadingType;
            headingCopy.Label = this.Label;
            headingCopy.BulletAlignment = this.BulletAlignment;
            headingCopy.LabelAlignment = this.LabelAlignment;
            if(this.BulletColor == null)
                headingCopy.BulletColor = null;
            else
                headingCopy.BulletColor = (Color)this.BulletColor.acri();

            if(this.LabelColor == null)
                headingCopy.LabelColor = null;
            else
                headingCopy.LabelColor = (Color)this.LabelColor.acri();

            headingCopy.BulletFontName = this.BulletFontName;
            headingCopy.IsLabelBold = this.IsLabelBold;
            headingCopy.IsLabelItalic = this.IsLabelItalic;
            headingCopy.IsLabelUnderline = this.IsLabelUnderline;
            headingCopy.LabelFontSize = this.LabelFontSize;
            headingCopy.LabelFontName = this.LabelFontName;
            headingCopy.__n831c4fcc519f71c92e4faf56((global::cpg)((Paragraph)this).__n831c4fcc519f71c92e4faf56().Clone());
            headingCopy.adii(this.akca());
            headingCopy.adij(this.akcd());
            headingCopy.TextWidth = this.TextWidth;
            headingCopy.LabelWidth = this.LabelWidth;
            headingCopy.isProcessed = this.isProcessed;
            headingCopy.IsDisabled = this.IsDisabled;
            headingCopy.IsAlignedByWord = this.IsAlignedByWord;
            headingCopy.IsAutoSequence = this.IsAutoSequence;
            headingCopy.IsFirstParagraph = this.IsFirstParagraph;
            headingCopy.IsSpaced = this.IsSpaced;
            headingCopy.LabelWidth = this.LabelWidth;
            headingCopy.Level = this.Level;
            headingCopy.Margin = this.Margin.Clone() as MarginInfo;
            headingCopy.SetPdf(this.GetPdf());
            headingCopy.adih(this.akbv());
            headingCopy.TextInfo = this.TextInfo.Clone() as TextInfo;
            headingCopy.BulletFontName = this.BulletFontName;
            headingCopy.IsBulletUnicode = this.IsBulletUnicode;
            headingCopy.BulletTTFFile = this.BulletTTFFile;
            if(this.UserLabel != null)
                headingCopy.UserLabel = this.UserLabel;

            if(this.ID != null)
                headingCopy.ID = this.ID;

            if(this.Segments != null) {
                foreach(Segment segment in this.Segments) {
                    Segment segmentCopy = segment.CompleteClone() as Segment;
                    headingCopy.Segments.Add(segmentCopy);
                }
            }
            headingCopy.IsKeptTogether = this.IsKeptTogether;
            headingCopy.IsKeptWithNext = this.IsKeptWithNext;
            headingCopy.IsInList = this.IsInList;
            headingCopy.SetIsNumbered(this.IsNumbered());
            headingCopy.layoutLeft = this.layoutLeft;
            headingCopy.layoutTop = this.layoutTop;
            headingCopy.isLayoutDone = this.isLayoutDone;
            headingCopy.aefq(this.aefx());
            headingCopy.BackColorInTOC = BackColorInTOC;
            return headingCopy;
        }
    }
    /// <summary>
    /// Settings for turning HTML into document content: page size and orientation, page margins,
    /// charset, image, SVG and external resource locations, table cell padding, list layout,
    /// paragraph spacing, a timeout and choices for bad or unknown markup.
    /// </summary>
    [System.Obsolete("DraneZo.Generator namespace is obsolete")]
    public class HtmlInfo {
        internal global::acp converter;
        private string externalResourcesBasePath;
        private bool isLandScape;
        public bool ShrinkLongImagesToPageHeight;
        private float pageWidth;
        private float pageHeight;
        private MarginInfo margin = new MarginInfo();
        /// <summary>
        /// Defaults to UTF-8, so CharSet returns that encoding's web name until a caller sets
        /// another.
        /// </summary>
        private System.Text.Encoding encoding = System.Text.Encoding.UTF8;
        private string imgUrl;
        internal string documentPath = string.Empty;
        private string svgUrl;
        private MarginInfo tdPadding = new MarginInfo();
        private MarginInfo tdTextMargin = new MarginInfo();
        /// <summary>
        /// The defaults are a 30-unit list label width, a 32-unit indent per list level and 12
        /// units above and below each paragraph; the timeout starts at -1.
        /// </summary>
        private float listLabelWidth = 30;
        private int listLevelIndent = 32;
        private int timeOut = -1;
        public HtmlInfo.CharsetApplyingForceLevel CharsetApplyingLevelOfForce;
        private float marginAboveP = 12;
        private float marginBelowP = 12;
        private bool tryEnlargeColumnWidths;
        public BadHtmlHandlingStrategy BadHtmlHandlingStrategy;
        public bool ShowUnknownHtmlTagsAsText;
        /// <summary>
        /// Public fields, unlike the properties around them, so writes to them run no code.
        /// </summary>
        public bool UseNewHtmlConvertorForEachHtmlTextBlock = true;
        /// <summary>
        /// Defaults to an A4 portrait page with 90-unit left and right and 72-unit top and bottom
        /// margins, 2-unit padding on every side of a table cell, and a 4-unit top and bottom text
        /// margin with none at the sides. The resource base path and image URL start as empty
        /// strings, while the SVG URL stays null.
        /// </summary>
        internal HtmlInfo() {
            pageWidth = PageSize.A4Width;
            pageHeight = PageSize.A4Height;
            this.Margin.Left = 90;
            this.Margin.Right = 90;
            this.Margin.Top = 72;
            this.Margin.Bottom = 72;
            imgUrl = string.Empty;
            externalResourcesBasePath = string.Empty;
            this.TdPadding.Left = 2;
            this.TdPadding.Right = 2;
            this.TdPadding.Top = 2;
            this.TdPadding.Bottom = 2;
            isLandScape = false;
            this.TdTextMargin.Top = 4;
            this.TdTextMargin.Bottom = 4;
            this.TdTextMargin.Left = 0;
            this.TdTextMargin.Right = 0;
        }

        internal global::acp GetConverter() {
            return this.converter;
        }

        internal void SetConverter(global::acp value) {
            this.converter = value;
        }

        public string ExternalResourcesBasePath {
            get {
                return externalResourcesBasePath;
            }
            set {
                this.externalResourcesBasePath = value;
            }
        }

        public bool IsLandScape {
            get {
                return isLandScape;
            }
            set {
                this.isLandScape = value;
            }
        }

        public float PageWidth {
            get {
                return this.pageWidth;
            }
            set {
                this.pageWidth = value;
            }
        }

        public float PageHeight {
            get {
                return this.pageHeight;
            }
            set {
                this.pageHeight = value;
            }
        }

        public MarginInfo Margin {
            get {
                return this.margin;
            }
            set {
                this.margin = value;
            }
        }

        /// <summary>
        /// Reading returns the encoding's web name, or an empty string if the encoding is null.
        /// Writing looks the name up with Encoding.GetEncoding; a null or unknown name makes that
        /// call throw, and the catch rethrows an ApplicationException whose message holds the
        /// rejected name, or a fixed text from act.hvq when it was null. On failure the previous
        /// encoding stays in place.
        /// </summary>
        public string CharSet {
            get {
                if(this.encoding == null) {
                    return string.Empty;
                }
                return this.encoding.WebName;
            }
            set {
                try {
                    this.encoding = System.Text.Encoding.GetEncoding(value);
                }
                catch {
                    string unrecognizedEncodingStr = value == null ? global::act.hvq(1640996530) : value;
                    throw new System.ApplicationException(global::act.hvq(1640811142) + unrecognizedEncodingStr + global::act.hvq(1640772978));
                }
            }
        }

        public string ImgUrl {
            get {
                return this.imgUrl;
            }
            set {
                this.imgUrl = value;
            }
        }

        public string SvgUrl {
            get {
                return this.svgUrl;
            }
            set {
                this.svgUrl = value;
            }
        }

        public MarginInfo TdPadding {
            get {
                return this.tdPadding;
            }
            set {
                this.tdPadding = value;
            }
        }

        public MarginInfo TdTextMargin {
            get {
                return this.tdTextMargin;
            }
            set {
                this.tdTextMargin = value;
            }
        }

        public float ListLabelWidth {
            get {
                return this.listLabelWidth;
            }
            set {
                this.listLabelWidth = value;
            }
        }

        public int ListLevelIndent {
            get {
                return this.listLevelIndent;
            }
            set {
                this.listLevelIndent = value;
            }
        }

        public int TimeOut {
            get {
                return this.timeOut;
            }
            set {
                this.timeOut = value;
            }
        }

        public float MarginAboveP {
            get {
                return this.marginAboveP;
            }
            set {
                this.marginAboveP = value;
            }
        }

        public float MarginBelowP {
            get {
                return this.marginBelowP;
            }
            set {
                this.marginBelowP = value;
            }
        }

        /// <summary>
        /// Returns null for a null or empty path. A path that dij.zmy accepts is returned
        /// unchanged. Otherwise the base path processed by dij.ajkb and the resource path processed
        /// by dij.ajkc are joined by plain concatenation, with no separator added here, and the
        /// joined path is returned if a file exists there or if dij.zmy accepts it. Every other
        /// case returns null, so callers must handle a null result.
        /// </summary>
        internal string ResolveResourcePath(string resourcePath) {
            if(resourcePath == null || resourcePath == string.Empty)
                return null;

            if(global::dij.zmy(resourcePath))
                return resourcePath;

            string path = global::dij.ajkb(this.ExternalResourcesBasePath) + global::dij.ajkc(resourcePath);
            if(System.IO.File.Exists(path))
                return path;

            if(global::dij.zmy(path))
                return path;

            return null;
        }

        public bool TryEnlargePredefinedTableColumnWidthsToAvoidWordBreaking {
            get {
                return this.tryEnlargeColumnWidths;
            }
            set {
                this.tryEnlargeColumnWidths = value;
            }
        }
        public enum CharsetApplyingForceLevel
        {
            UseWhenImpossibleDetectFromContent = 0, // do not overwrite named charset if possible to parse content without
            EnforceUseAlways = 1, // named charset applied always
        }
    }

    [System.Obsolete("DraneZo.Generator namespace is obsolete")]
    public class Hyperlink {
        /// <summary>
        /// A new link has type None, empty anchor and source names, and null target ID, file and
        /// URL.
        /// </summary>
        private HyperlinkType linkType = HyperlinkType.None;
        private string targetId;
        private string anchorName = string.Empty;
        private string sourceName = string.Empty;
        private DestinationType destinationType;
        private string linkFile;
        private int linkPageNumber;
        private string url;
        private bool isLinkToNewWindow;
        /// <summary>
        /// Stays null until the first non-null action is added; both copy methods test for null
        /// before copying.
        /// </summary>
        internal System.Collections.ArrayList linkActions;
        public Hyperlink() {
        }

        public HyperlinkType LinkType {
            get { return this.linkType; }
            set { this.linkType = value; }
        }

        public string TargetID {
            get { return this.targetId; }
            set { this.targetId = value; }
        }

        internal string GetAnchorName() {
            return this.anchorName;
        }

        internal void SetAnchorName(string value) {
            this.anchorName = value;
        }

        internal string GetSourceName() {
            return this.sourceName;
        }

        internal void SetSourceName(string value) {
            this.sourceName = value;
        }

        public DestinationType DestinationType {
            get { return this.destinationType; }
            set { this.destinationType = value; }
        }

        public string LinkFile {
            get { return this.linkFile; }
            set { this.linkFile = value; }
        }

        public int LinkPageNumber {
            get { return this.linkPageNumber; }
            set { this.linkPageNumber = value; }
        }

        public string Url {
            get { return this.url; }
            set { this.url = value; }
        }

        public bool IsLinkToNewWindow {
            get { return this.isLinkToNewWindow; }
            set { this.isLinkToNewWindow = value; }
        }

        /// <summary>
        /// Null actions are ignored, and the list is created on the first real one. The same action
        /// can be added more than once, and the list keeps insertion order.
        /// </summary>
        public void AddLinkAction(LinkAction action) {
            if(action == null)
                return;

            if(this.linkActions == null) {
                this.linkActions = new System.Collections.ArrayList();
            }

            this.linkActions.Add(action);
        }

        /// <summary>
        /// Copies the public link settings and gives the copy its own list holding the same action
        /// objects in the same order, so adding to one list does not affect the other, while
        /// changes to a shared action show through both. The anchor and source names are not
        /// copied, so the copy keeps their empty-string defaults.
        /// </summary>
        internal object Copy() {
            var copy = new Hyperlink();
            copy.DestinationType = this.DestinationType;
            copy.IsLinkToNewWindow = this.IsLinkToNewWindow;
            copy.LinkFile = this.LinkFile;
            copy.LinkPageNumber = this.LinkPageNumber;
            copy.LinkType = this.LinkType;
            copy.TargetID = this.TargetID;
            copy.Url = this.Url;
            if(this.linkActions != null) {
                copy.linkActions = new System.Collections.ArrayList();
                for(int i = 0; i < linkActions.Count; i++)
                    copy.linkActions.Add(this.linkActions[i]);
            }
            return copy;
        }

        /// <summary>
        /// Produces exactly the same copy as Copy, shared action objects and default anchor and
        /// source names included; it is just public where Copy is internal.
        /// </summary>
        public object CompleteClone() {
            var copy = new Hyperlink();
            copy.DestinationType = this.DestinationType;
            copy.IsLinkToNewWindow = this.IsLinkToNewWindow;
            copy.LinkFile = this.LinkFile;
            copy.LinkPageNumber = this.LinkPageNumber;
            copy.LinkType = this.LinkType;
            copy.TargetID = this.TargetID;
            copy.Url = this.Url;
            if(this.linkActions != null) {
                copy.linkActions = new System.Collections.ArrayList();
                for(int i = 0; i < linkActions.Count; i++)
                    copy.linkActions.Add(this.linkActions[i]);
            }
            return copy;
        }
    }
}
