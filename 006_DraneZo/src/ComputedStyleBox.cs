/*
 * Holds the resolved layout and style values of one element, taken once from a ParseContext in
 * ReadIdentity and then served by plain getters. RegisterIdentity adds the object to its registry
 * and Detach removes it, so the two calls pair up over its lifetime. HandleDirective checks the
 * children of one namespace in order, using two flags that only change from false to true. It
 * reports misplaced, repeated or unknown children through the base reporting methods.
 */
#nullable disable
internal sealed class ComputedStyleBox : StyleBase, IDimensions, IFrameSource, IDimensionProvider
{
    /// <summary>
    /// Returns 0 until ReadIdentity has stored the property value.
    /// </summary>
    public int GetWidth()
    {
        return this.width;
    }

    public int GetHeight()
    {
        return this.height;
    }

    public override void ReadIdentity(ParseContext context)
    {
        // The base identity is read first. Each field below is then taken once from the context,
        // and the getters return these stored values until ReadIdentity runs again.
        base.ReadIdentity(context);
        this.frame = StringPair3.Create(context);
        this.borderBox = context.GetStyleSpec();
        this.marginBox = context.GetColorSpaceKey();
        this.paddingBox = context.GetCellFormatKey();
        this.contentBox = context.GetGlyphKey();
        this.runInfo = context.GetDocumentMetadata();
        this.layoutContext = context.GetRecordLayout();
        // Numeric ids select the properties. GetCount, GetColor and the other accessors decide how
        // each property becomes a field value.
        this.rows = context.GetProperty(58).GetCount();
        this.columns = context.GetProperty(59).GetCount();
        // The color is resolved against this element's own context, not against the parse context.
        this.backgroundColor = context.GetProperty(72).GetColor(this.GetContext());
        this.lineCount = context.GetProperty(118).GetCount();
        this.borderWidths = context.GetProperty(119).GetTimingValues();
        this.paddingTop = context.GetProperty(130).GetCount();
        // The three style nodes are kept as whatever Clone returns, not as the property objects
        // themselves.
        this.defaultStyle = context.GetProperty(131).Clone();
        this.outlineStyle = context.GetProperty(132).Clone();
        this.hoverStyle = context.GetProperty(133).Clone();
        this.afterMarker = context.GetProperty(135).GetBlockValue();
        this.columnCount = context.GetProperty(143).GetCount();
        this.fontSpec = context.GetProperty(144).GetSurfaceState();
        this.scrollOffset = context.GetProperty(145).GetCount();
        this.minWidth = context.GetProperty(146).GetCount();
        this.lineHeight = context.GetProperty(168).GetTimingValues();
        this.rowCount = context.GetProperty(262).GetCount();
        this.zIndex = context.GetProperty(226).GetCount();
        this.order = context.GetProperty(245).GetCount();
        this.tabSize = context.GetProperty(246).GetCount();
        this.beforeMarker = context.GetProperty(250).GetBlockValue();
        this.flexGrow = context.GetProperty(261).GetCount();
        this.baseline = context.GetProperty(263).GetTimingValues();
        this.spacing = context.GetProperty(266).GetCount();
        this.rightInset = context.GetProperty(273).GetCount();
        this.caretOffset = context.GetProperty(269).GetTimingValues();
        this.bottomInset = context.GetProperty(257).GetCount();
        this.width = context.GetProperty(95).GetCount();
        this.height = context.GetProperty(70).GetCount();
        // The writing-mode count is turned into an Alignment and wrapped in an ElementHandler;
        // GetWritingMode unwraps it on each call.
        this.writingMode = new ElementHandler(Alignment.FromValue(context.GetProperty(PropertyId.PR_WRITING_MODE).GetCount()));
        this.transform = context.GetProperty(PropertyId.PR_INLINE_PROGRESSION_DIMENSION).GetBoundsTracker();
        this.indentLevel = context.GetProperty(301).GetCount();
    }

    internal override void RegisterIdentity()
    {
        base.RegisterIdentity();
        // Adds this object to the registry; a box that is registered but never detached stays
        // there.
        this.GetRegistry().Register(this);
    }

    public Alignment GetWritingMode()
    {
        return this.writingMode.GetStyle();
    }

    internal override void Detach()
    {
        base.Detach();
        this.GetRegistry().Unregister(this);
    }

    public StringPair3 GetFrame()
    {
        return this.frame;
    }

    public DocumentMetadata GetRunInfo()
    {
        return this.runInfo;
    }

    public StyleSpec GetBorderBox()
    {
        return this.borderBox;
    }

    public ColorSpaceKey GetMarginBox()
    {
        return this.marginBox;
    }

    public CellFormatKey GetPaddingBox()
    {
        return this.paddingBox;
    }

    public GlyphKey GetContentBox()
    {
        return this.contentBox;
    }

    public int GetRows()
    {
        return this.rows;
    }

    public int GetColumns()
    {
        return this.columns;
    }

    public ITimingValues GetBorderWidths()
    {
        return this.borderWidths;
    }

    public Node6 GetOutlineStyle()
    {
        return this.outlineStyle;
    }

    public Node6 GetHoverStyle()
    {
        return this.hoverStyle;
    }

    public Node6 GetDefaultStyle()
    {
        return this.defaultStyle;
    }

    public int GetLineHeight()
    {
        // Line height is kept as timing values and resolved to a slot number on every call rather
        // than cached; GetBaseline works the same way.
        return this.lineHeight.GetSlot();
    }

    public int GetBaseline()
    {
        return this.baseline.GetSlot();
    }

    public int GetMinWidth()
    {
        return this.minWidth;
    }

    public global::System.Drawing.Color GetBackgroundColor()
    {
        return this.backgroundColor;
    }

    public DualSurfaceState GetFontSpec()
    {
        return this.fontSpec;
    }

    public int GetZIndex()
    {
        return this.zIndex;
    }

    public int GetOrder()
    {
        return this.order;
    }

    public int GetTabSize()
    {
        return this.tabSize;
    }

    public BlockValue GetBeforeMarker()
    {
        return this.beforeMarker;
    }

    public BlockValue GetAfterMarker()
    {
        return this.afterMarker;
    }

    public int GetSpacing()
    {
        return this.spacing;
    }

    public ITimingValues GetCaretOffset()
    {
        return this.caretOffset;
    }

    public int GetIndentLevel()
    {
        return this.indentLevel;
    }

    internal override void HandleDirective(IViewportInfo viewport, string namespaceUri, string localName)
    {
        // Children outside the checked namespace are ignored entirely, with no flag change and no
        // report.
        if (StringDecoder2.GetString(1580666737).Equals(namespaceUri))
        {
            if (StringDecoder2.GetString(1580666699).Equals(localName))
            {
                // The first checked name must come before any leading set or content item. It sets
                // no flag, so it may repeat while both flags are false.
                if (this.contentItemFound || this.leadingSetFound)
                {
                    // Reports the order error with two decoded names and returns without touching
                    // either flag.
                    this.ReportOutOfOrder(viewport, StringDecoder2.GetString(1579542035), StringDecoder2.GetString(1579542261));
                    return;
                }
            }
            else
            {
                if (StringDecoder2.GetString(1580655807).Equals(localName))
                {
                    // A leading set may appear only once and only ahead of content items. A second
                    // one is reported as too many before the order check runs.
                    if (this.leadingSetFound)
                    {
                        this.ReportTooMany(viewport, StringDecoder2.GetString(1579542178));
                        return;
                    }
                    if (this.contentItemFound)
                    {
                        this.ReportOutOfOrder(viewport, StringDecoder2.GetString(1579542178), StringDecoder2.GetString(1579542234));
                        return;
                    }
                    this.leadingSetFound = true;
                    return;
                }
                // Any name accepted by MatchesAnyKind counts as content and closes the window for
                // the two names above; an unmatched name is reported as an invalid child.
                if (this.MatchesAnyKind(namespaceUri, localName))
                {
                    this.contentItemFound = true;
                    return;
                }
                this.ReportInvalidChild(viewport, namespaceUri, localName);
            }
        }
    }

    public int GetColumnCount()
    {
        return this.columnCount;
    }

    public int GetRowCount()
    {
        return this.rowCount;
    }

    public BoundsTracker3 GetTransform()
    {
        return this.transform;
    }

    public int GetFlexGrow()
    {
        return this.flexGrow;
    }

    public RecordLayout GetLayoutContext()
    {
        return this.layoutContext;
    }

    public int GetLineCount()
    {
        return this.lineCount;
    }

    public int GetPaddingTop()
    {
        return this.paddingTop;
    }

    public int GetScrollOffset()
    {
        return this.scrollOffset;
    }

    public int GetRightInset()
    {
        return this.rightInset;
    }

    public int GetBottomInset()
    {
        return this.bottomInset;
    }

    public override CharCursor GetCharCursor()
    {
        // Returns whatever CharCursorProvider.GetInstance yields; no cursor is stored on this
        // object.
        return CharCursorProvider.GetInstance();
    }

    /// <summary>
    /// The local name comes from the string decoder, and the node kind is the fixed value 3.
    /// </summary>
    public override string GetLocalName()
    {
        return StringDecoder2.GetString(1580696413);
    }

    public override int GetNodeKind()
    {
        return 3;
    }

    /// <summary>
    /// Set once a child accepted by MatchesAnyKind is seen and never reset, so it applies to every
    /// later child.
    /// </summary>
    private bool contentItemFound;

    /// <summary>
    /// Set by the first leading set; a later one is reported as too many.
    /// </summary>
    private bool leadingSetFound;

    private StringPair3 frame;

    private StyleSpec borderBox;

    private ColorSpaceKey marginBox;

    private CellFormatKey paddingBox;

    private GlyphKey contentBox;

    private DocumentMetadata runInfo;

    private RecordLayout layoutContext;

    private int rows;

    private int columns;

    private global::System.Drawing.Color backgroundColor;

    private int lineCount;

    private ITimingValues borderWidths;

    private int paddingTop;

    private Node6 defaultStyle;

    private Node6 outlineStyle;

    private Node6 hoverStyle;

    private BlockValue afterMarker;

    private int columnCount;

    private DualSurfaceState fontSpec;

    private int scrollOffset;

    private int minWidth;

    private ITimingValues lineHeight;

    private int rowCount;

    private int zIndex;

    private int order;

    private int tabSize;

    private BlockValue beforeMarker;

    private int flexGrow;

    private ITimingValues baseline;

    private int spacing;

    private int rightInset;

    private ITimingValues caretOffset;

    private int bottomInset;

    private int indentLevel;

    private ElementHandler writingMode;

    private BoundsTracker3 transform;

    private int width;

    private int height;
}
