/// <summary>
/// Table element that, when bound to a property scope, copies a fixed set of layout and style
/// properties from that scope into fields. It then serves them through plain getters for the
/// layout, rendering and metrics interfaces it implements. Register and Close add and remove this
/// node from an object obtained through the base class. ApplyMarker tracks whether ordinary content
/// or one particular marker child has been seen, and reports misplaced or repeated markers through
/// base-class helpers.
/// </summary>
internal sealed class Document4 : ElementBase12, ILayoutProperties, IRenderTarget, IMetricsSource {

	private bool hasContent;
	private bool hasMarker;
	private LineInfo lineInfo;
	private SymbolStyle symbolStyle;
	private LineBoxInfo lineBox;
	private TableLayoutState layoutState;
	private GlyphKey glyphKey;
	private OutlineTree outline;
	private aaqv styleRef;
	private int firstProperty;
	private int secondProperty;
	private System.Drawing.Color highlightColor;
	private int charSpacing;
	private INumericValue2 underline;
	private int textScale;
	private CompositeNode leftBorder;
	private CompositeNode topBorder;
	private CompositeNode rightBorder;
	private CellBox span;
	private int numbering;
	private FrameResult characterStyle;
	private int position;
	private int firstLine;
	private INumericValue2 leftIndent;
	private int group;
	private int keepNext;
	private int keepLines;
	private int widowControl;
	private CellBox highlightSpan;
	private int dropCap;
	private INumericValue2 rightIndent;
	private int pageBreak;
	private int rowSpan;
	private INumericValue2 subscript;
	private int columnSpan;
	private int lineCount;
	private WritingModeBidiPair writingMode;
	private Measure2 frameProps;
	private int frameCount;
	private int retryCount;

	public int GetFrameCount() {
		return this.frameCount;
	}

	public int GetRetryCount() {
		return this.retryCount;
	}

	// see superclass
	public override void __n19edaee0f04be08430b5e527(ChainedScope a) {
		// The base class binds first; everything after this only fills this node's own fields, so
		// the getters return defaults until this method has run.
		base.__n19edaee0f04be08430b5e527(a);

		// Grouped properties come from dedicated scope accessors. The numbered lookups that follow
		// each read one property and convert it with the accessor that matches the field's type:
		// integer, colour, numeric value, border node, cell box or frame result.
		this.lineInfo = LineInfo.ekxa(a);
		this.symbolStyle = a.GetIcw();
		this.lineBox = a.GetYyg();
		this.layoutState = a.GetEpa();
		this.glyphKey = a.GetNzi();
		this.outline = a.GetJat();
		this.styleRef = a.GetAaqv();
		
		this.firstProperty = a.Lookup(58).__n840e4bc5f268a8b62d3903bc();
		this.secondProperty = a.Lookup(59).__n840e4bc5f268a8b62d3903bc();
		// Unlike the other conversions, the colour conversion takes an argument, the value
		// returned by bpcf.
		this.highlightColor = a.Lookup(72).__n44e58229dea40fcdc4310d0b(this.bpcf());
		this.charSpacing = a.Lookup(118).__n840e4bc5f268a8b62d3903bc();
		this.underline = a.Lookup(119).__n25955c97828bb95f33ae177a();
		this.textScale = a.Lookup(130).__n840e4bc5f268a8b62d3903bc();
		this.leftBorder = a.Lookup(131).__n22b1cde93a2d638d9b0092a3();
		this.topBorder = a.Lookup(132).__n22b1cde93a2d638d9b0092a3();
		this.rightBorder = a.Lookup(133).__n22b1cde93a2d638d9b0092a3();
		this.span = a.Lookup(135).__nc8564fb7cf7f676737687b1b();
		this.numbering = a.Lookup(143).__n840e4bc5f268a8b62d3903bc();
		this.characterStyle = a.Lookup(144).__n656b461799f83e89c8a90cbd();
		this.position = a.Lookup(145).__n840e4bc5f268a8b62d3903bc();
		this.firstLine = a.Lookup(146).__n840e4bc5f268a8b62d3903bc();
		this.leftIndent = a.Lookup(168).__n25955c97828bb95f33ae177a();
		this.group = a.Lookup(262).__n840e4bc5f268a8b62d3903bc();
		this.keepNext = a.Lookup(226).__n840e4bc5f268a8b62d3903bc();
		this.keepLines = a.Lookup(245).__n840e4bc5f268a8b62d3903bc();
		this.widowControl = a.Lookup(246).__n840e4bc5f268a8b62d3903bc();
		this.highlightSpan = a.Lookup(250).__nc8564fb7cf7f676737687b1b();
		this.dropCap = a.Lookup(261).__n840e4bc5f268a8b62d3903bc();
		this.rightIndent = a.Lookup(263).__n25955c97828bb95f33ae177a();
		this.pageBreak = a.Lookup(266).__n840e4bc5f268a8b62d3903bc();
		this.rowSpan = a.Lookup(273).__n840e4bc5f268a8b62d3903bc();
		this.subscript = a.Lookup(269).__n25955c97828bb95f33ae177a();
		this.columnSpan = a.Lookup(257).__n840e4bc5f268a8b62d3903bc();
		this.frameCount = a.Lookup(95).__n840e4bc5f268a8b62d3903bc();
		this.retryCount = a.Lookup(70).__n840e4bc5f268a8b62d3903bc();
		// Writing mode is read as a code, mapped through EdgeKind.FromCode and wrapped in a
		// WritingModeBidiPair; GetRange reads it back through GetFonts.
		this.writingMode = new WritingModeBidiPair(EdgeKind.FromCode(a.Lookup(PropertyId.PR_WRITING_MODE).__n840e4bc5f268a8b62d3903bc()));
		this.frameProps = a.Lookup(PropertyId.PR_INLINE_PROGRESSION_DIMENSION).__n0e76c20a2beee54025997d8e();
		this.lineCount = a.Lookup(301).__n840e4bc5f268a8b62d3903bc();
	}

	// see superclass
	internal override void Register() {
		base.Register();
		// Adds this node to the object returned by __nbb918e2ebcfd71d98d6247f4. Close removes it
		// with the matching call on the same object, so the two methods must stay paired.
		__nbb918e2ebcfd71d98d6247f4().__n34406e117b42454013a57a90(this);
	}

	public EdgeKind GetRange() {
		// Returns the writing-mode value captured during binding; this throws if binding has not
		// run, because writingMode is still null.
		return this.writingMode.GetFonts();
	}

	// see superclass
	internal override void Close() {
		base.Close();
		__nbb918e2ebcfd71d98d6247f4().__nc9a3d5024253ede8ca82b7f6(this);
	}

	public LineInfo Canvas() {
		return this.lineInfo;
	}

	public OutlineTree GetTabs() {
		return this.outline;
	}

	public SymbolStyle GetBorder() {
		return symbolStyle;
	}

	public LineBoxInfo GetShading() {
		return lineBox;
	}

	public TableLayoutState GetSpacing() {
		return layoutState;
	}

	public GlyphKey GetIndent() {
		return glyphKey;
	}

	public int GetFirstProperty() {
		return this.firstProperty;
	}

	public int GetSecondProperty() {
		return this.secondProperty;
	}

	public INumericValue2 GetUnderline() {
		return underline;
	}

	public CompositeNode GetTopBorder() {
		return this.topBorder;
	}

	public CompositeNode GetRightBorder() {
		return this.rightBorder;
	}

	public CompositeNode GetLeftBorder() {
		return this.leftBorder;
	}

	public int GetLeftIndentValue() {
		// Needs a left-indent value from the scope. The result is that value's Offset, and
		// GetRightIndentValue works the same way on the right indent.
		return this.leftIndent.Offset();
	}

	public int GetRightIndentValue() {
		return this.rightIndent.Offset();
	}

	public int GetFirstLine() {
		return this.firstLine;
	}

	public System.Drawing.Color GetHighlightColor() {
		return this.highlightColor;
	}

	public FrameResult GetCharacterStyle() {
		return this.characterStyle;
	}

	public int GetKeepNext() {
		return this.keepNext;
	}

	public int GetKeepLines() {
		return this.keepLines;
	}

	public int GetWidowControl() {
		return this.widowControl;
	}

	public CellBox GetHighlightSpan() {
		return this.highlightSpan;
	}

	public CellBox GetSpan() {
		return this.span;
	}

	public int GetPageBreak() {
		return this.pageBreak;
	}

	public INumericValue2 GetSubscript() {
		return this.subscript;
	}

	public int GetLineCount() {
		return this.lineCount;
	}

	// see superclass
	internal override void ApplyMarker(IRange a, string b, string c) {
		// Only calls whose second argument matches this string are examined; any other value
		// returns without a check.
		if (StringTable5.Lookup(-844714396).Equals(b)) {
			// For the first matched child name, an error is reported through bpcm once content or
			// the marker has already been seen. This branch never sets a flag itself.
			if (StringTable5.Lookup(-844714582).Equals(c)) {
				if (this.hasContent || this.hasMarker) {
					this.bpcm(a, StringTable5.Lookup(-843834322), StringTable5.Lookup(-843834236));
				}
			} else if (StringTable5.Lookup(-844679036).Equals(c)) {
				// For the second matched child name: a repeat is reported with bpcl, and one
				// arriving after content is reported with bpcm. Otherwise the marker flag is set,
				// so a sequence of marker then marker reports on the second call.
				if (this.hasMarker) {
					this.bpcl(a, StringTable5.Lookup(-843834179));
				} else if (this.hasContent) {
					this.bpcm(a, StringTable5.Lookup(-843834179), StringTable5.Lookup(-843834139));
				}
				else {
					this.hasMarker = true;
				}
				return;
			} else if (this.bnsb(b, c)) {
				// Any child accepted by bnsb counts as content, so a marker arriving after it is
				// reported.
				this.hasContent = true;
				return;
			} else {
				// Children that match neither name and are not accepted by bnsb are passed to bpcn
				// with their original arguments.
				this.bpcn(a, b, c);
			}
		}
	}

	public int GetNumbering() {
		return numbering;
	}

	public int GetGroup() {
		return group;
	}

	public Measure2 GetFrameProps() {
		return frameProps;
	}

	public int GetDropCap() {
		return dropCap;
	}

	public aaqv GetStyleRef() {
		return styleRef;
	}

	public int GetCharSpacing() {
		return charSpacing;
	}

	public int GetTextScale() {
		return textScale;
	}

	public int GetPosition() {
		return position;
	}

	public int GetRowSpan() {
		return rowSpan;
	}

	public int GetColumnSpan() {
		return columnSpan;
	}

	// see superclass
	public override CharacterBase __n72da114d0fcea264b4ca03b6() {
		// Returns whatever NullCharacter.efmo supplies; this node contributes no character of its
		// own.
		return NullCharacter.efmo();
	}

	// see superclass
	public override string GetKind() {
		return StringTable5.Lookup(-844750416);
	}

	// see superclass
	public override int GetVersion() {
		return 3;
	}
}
