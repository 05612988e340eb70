/*
 * Builds a tree of drawing elements whose style settings (pen, fill, hatch, font, marker and text
 * layout) are resolved by walking from an element up through its parents, and records drawn nodes
 * into transformed child items. Each element is pushed on a shared instance stack when
 * constructed, and the public constructor takes the element on top of that stack as its parent, so
 * nesting follows creation order until Dispose pops it again. The root holds the document, styles,
 * custom dashes, property-value override table, transform and recording flag that every descendant
 * reads. Drawing happens between BeginRecording and EndRecording: AddElement collects nodes and
 * grows the bounds, and EndRecording builds a group with an optional background fill, mirrors and
 * offsets or scales it, and appends it as a child item. CreatePen, CreateSecondaryPen,
 * CreateFillBrush, ApplyFill and CreateFont turn the resolved settings into drawing objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Construction registers each instance on the instance stack, and disposing an instance pops it
/// together with everything pushed after it.
/// </summary>
internal class DrawingElement : IDisposable
{
    /// <summary>
    /// Null for the root; it is set once in the protected constructor and used by every inherited
    /// lookup, so an element keeps the same parent for its lifetime.
    /// </summary>
    private readonly DrawingElement parent;
    /// <summary>
    /// Null until BeginRecording creates it; AddElement, MarkSelected and BuildLayout all
    /// dereference it, so they must run after BeginRecording.
    /// </summary>
    private ElementList elements;
    private bool isFixed;
    private StyleSet2 styles;
    /// <summary>
    /// Starts empty and grows by union with the bounds of every tracked node; it feeds the
    /// background rectangle, the GetDocumentSize fallback and the offsets in WrapResult.
    /// </summary>
    private RectangleF bounds;
    /// <summary>
    /// Set only by the size constructor; it switches WrapResult from plain offsetting to fitting
    /// the group into explicitSize.
    /// </summary>
    private bool sizeFixed;
    private SizeF explicitSize;
    private DocumentModel2 document;
    private List<ChildItem> children;
    private Dictionary<PropertyKey, PropertyValue> propertyValues;
    /// <summary>
    /// Attached by AddElement to each ClipPath node added after SetClipRegion; while null, nodes
    /// are added unchanged.
    /// </summary>
    private ClipPath clipPath;
    private DashPatternList customDashes;
    /// <summary>
    /// Set and cleared on this element, but IsRecording reads only the root's field, so AddElement
    /// on a child depends on the root's recording state.
    /// </summary>
    private bool recording;
    /// <summary>
    /// When non-null, BuildLayout adds a background container filled with this colour ahead of the
    /// recorded nodes.
    /// </summary>
    private ArgbColor fillBrush;
    /// <summary>
    /// Text element kept open by CreateTextElement with showText false, so UpdateTextElement can
    /// change its content later.
    /// </summary>
    private TextElement currentText;
    /// <summary>
    /// Local style values. A lookup that misses here continues in the parent's bag.
    /// </summary>
    private readonly PropertyBag2<object> properties = new PropertyBag2<object>();
    private TransformState transform = new TransformState();

    protected DrawingElement(DrawingElement parent)
    {
        this.parent = parent;
        // From here on this element is the parent of any element built through the public
        // constructors until it is disposed.
        GetInstanceStack().Push(this);
    }

    /// <summary>
    /// The parent is whatever element is on top of the instance stack at this moment, or null when
    /// the stack is empty, which makes the new element a root.
    /// </summary>
    public DrawingElement(DocumentModel2 document) :
        this(CurrentInstance())
    {
        // Every publicly constructed element gets its own document, styles, override table and
        // dash list, but GetDocument, GetStyles, GetPropertyValues and GetCustomDashes return only
        // the root's copies.
        this.document = document;
        this.styles = new StyleSet2();
        this.children = new List<ChildItem>();
        // These setters store local values, so LineWidth, MiterLimit and MarkerShape always
        // resolve on a publicly constructed element itself and never fall through to its parent.
        SetLineWidth(1f);
        SetMiterLimit(1f);
        this.propertyValues = new Dictionary<PropertyKey, PropertyValue>();
        this.customDashes = new DashPatternList();
        SetMarkerShape(MarkerShape.ASTERISK);
    }

    public DrawingElement(DocumentModel2 document, SizeF size) :
        this(document)
    {
        // A fixed size makes WrapResult fit the recorded group into this size while keeping its
        // aspect ratio, instead of only offsetting it.
        this.sizeFixed = true;
        this.explicitSize = size;
    }

    private static Stack<DrawingElement> GetInstanceStack()
    {
        // The stack is kept in the store returned by ThreadStaticStore.arin under one string key
        // and is created on first use; ReleaseResources removes the entry again once the stack
        // empties.
        var stacks = ThreadStaticStore<string, Stack<DrawingElement>>.arin();
        if (!stacks.ariq(StringTable2.ezih(936651239)))
        {
            stacks.arip(StringTable2.ezih(936651239), new Stack<DrawingElement>());
        }

        return stacks.ario(StringTable2.ezih(936651239));
    }

    public static DrawingElement CurrentInstance()
    {
        var stack = GetInstanceStack();
        if (stack.Count == 0)
        {
            // With no element registered, the next element built by the public constructor becomes
            // a root.
            return null;
        }

        return stack.Peek();
    }

    public DocumentModel2 GetDocument()
    {
        if (IsRoot())
        {
            return this.document;
        }

        return GetParent().GetDocument();
    }

    public SizeF GetDocumentSize()
    {
        // When dmuv reports true, the document's dmus area supplies the size. Otherwise the
        // accumulated bounds are used, and these are empty before any node is added.
        if (GetDocument().dmuv())
        {
            RectangleF area = GetDocument().dmus();
            return area.Size;
        }

        return GetBounds().Size;
    }

    public bool IsSizeFixed()
    {
        return this.sizeFixed;
    }

    public SizeF GetExplicitSize()
    {
        return this.explicitSize;
    }

    protected DrawingElement GetParent()
    {
        return this.parent;
    }

    private bool IsRoot()
    {
        return GetParent() == null;
    }

    public virtual object GetProperty(PropertyId key)
    {
        // Resolves nearest-first: the local bag, then each ancestor up to the root. The result is
        // null when no element in the chain holds the key.
        if (this.properties.eoul(key))
        {
            return this.properties.eoum(key);
        }

        if (!IsRoot())
        {
            return GetParent().GetProperty(key);
        }

        return null;
    }

    public virtual void SetProperty(PropertyId key, object value)
    {
        // Writes only to this element, so the value shadows ancestor values for this element and
        // its descendants but never reaches the parent.
        this.properties.eoun(key, value);
    }

    public virtual bool HasProperty(PropertyId key)
    {
        // Walks the same chain as GetProperty, so true means GetProperty will find the key
        // somewhere in it.
        if (this.properties.eoul(key))
        {
            return true;
        }

        if (IsRoot())
        {
            return false;
        }

        return GetParent().HasProperty(key);
    }

    public float GetLineWidth()
    {
        PropertyValue value;
        // A PropertyValue registered for LineWidth in the root's override table takes precedence
        // over any stored width; Indexed derives the width from GetOpacity through
        // ValueConverter.gvpp.
        if (TryGetPropertyValue(PropertyKey.LineWidth, out value))
        {
            if (value == PropertyValue.Indexed)
            {
                return ValueConverter.gvpp(GetOpacity());
            }

            return GetOpacity();
        }

        if (HasProperty(PropertyId.LineWidth))
        {
            return (float)GetProperty(PropertyId.LineWidth);
        }

        // Default when neither an override nor a stored width exists anywhere in the chain.
        return 1f;
    }

    public void SetLineWidth(float value)
    {
        this.SetProperty(PropertyId.LineWidth, value);
    }

    public ArgbColor GetLineBrush()
    {
        PropertyValue value;
        // With an override registered, Indexed takes the colour from ValueConverter.gvpr using
        // GetOpacity, and any other value converts the styles' fffd entry through
        // BrushConverter.fegs. Without an override, the styles' fffc entry is returned.
        if (TryGetPropertyValue(PropertyKey.LineBrush, out value))
        {
            if (value == PropertyValue.Indexed)
            {
                return ValueConverter.gvpr(GetOpacity());
            }

            return BrushConverter.fegs(GetStyles().fffd());
        }

        return GetStyles().fffc();
    }

    public DashStyle GetDashStyle()
    {
        // A value that was never set makes GetProperty return null, and unboxing null to an enum
        // throws. Callers such as CreatePen therefore check HasProperty first. The other enum
        // getters below without a HasProperty test share this precondition.
        return (DashStyle)this.GetProperty(PropertyId.DashStyle);
    }

    public void SetDashStyle(DashStyle value)
    {
        this.SetProperty(PropertyId.DashStyle, value);
    }

    public LineCap GetStartCap()
    {
        return (LineCap)this.GetProperty(PropertyId.StartCap);
    }

    public void SetStartCap(LineCap value)
    {
        this.SetProperty(PropertyId.StartCap, value);
    }

    public DashCap GetDashCap()
    {
        return (DashCap)this.GetProperty(PropertyId.DashCap);
    }

    public void SetDashCap(DashCap value)
    {
        this.SetProperty(PropertyId.DashCap, value);
    }

    public int GetOpacity()
    {
        // Defaults to 1 when no element in the chain stores it; the Indexed overrides of line
        // width, line brush and dash style derive their values from this number.
        if (HasProperty(PropertyId.Opacity))
        {
            return (int)GetProperty(PropertyId.Opacity);
        }

        return 1;
    }

    public void SetOpacity(int value)
    {
        this.SetProperty(PropertyId.Opacity, value);
    }

    public LineJoin GetLineJoin()
    {
        return (LineJoin)this.GetProperty(PropertyId.LineJoin);
    }

    public void SetLineJoin(LineJoin value)
    {
        this.SetProperty(PropertyId.LineJoin, value);
    }

    public float GetMiterLimit()
    {
        PropertyValue value;
        // Only an Indexed override changes the result here, deriving it from GetPatternScale; any
        // other registered value falls through to the stored limit or 1.
        if (TryGetPropertyValue(PropertyKey.MiterLimit, out value) && value == PropertyValue.Indexed)
        {
            return ValueConverter.gvqd(GetPatternScale());
        }

        if (HasProperty(PropertyId.MiterLimit))
        {
            return (float)GetProperty(PropertyId.MiterLimit);
        }

        return 1f;
    }

    public void SetMiterLimit(float value)
    {
        this.SetProperty(PropertyId.MiterLimit, value);
    }

    public ArgbColor GetSecondaryBrush()
    {
        PropertyValue value;
        // Indexed derives the colour from GetPatternScale through ValueConverter.gvqc. Otherwise
        // the styles' ffff entry is used, and CreateSecondaryPen tests it for null.
        if (TryGetPropertyValue(PropertyKey.SecondaryBrush, out value) && value == PropertyValue.Indexed)
        {
            return ValueConverter.gvqc(GetPatternScale());
        }

        return GetStyles().ffff();
    }

    public DashStyle GetSecondaryDashStyle()
    {
        return (DashStyle)this.GetProperty(PropertyId.SecondaryDashStyle);
    }

    public void SetSecondaryDashStyle(DashStyle value)
    {
        this.SetProperty(PropertyId.SecondaryDashStyle, value);
    }

    public bool IsVisible()
    {
        // An unset Visible counts as visible; ApplyFill relies on this default for hatch and empty
        // fills.
        var value = GetProperty(PropertyId.Visible);
        if (value == null)
        {
            return true;
        }

        return (bool)value;
    }

    public void SetVisible(bool value)
    {
        this.SetProperty(PropertyId.Visible, value);
    }

    public LineCap GetEndCap()
    {
        return (LineCap)this.GetProperty(PropertyId.EndCap);
    }

    public void SetEndCap(LineCap value)
    {
        this.SetProperty(PropertyId.EndCap, value);
    }

    public DashCap GetEndDashCap()
    {
        return (DashCap)this.GetProperty(PropertyId.EndDashCap);
    }

    public void SetEndDashCap(DashCap value)
    {
        this.SetProperty(PropertyId.EndDashCap, value);
    }

    public void MarkSelected()
    {
        // The Selected flag is stored before the node list is inspected, so it is set even when
        // nothing has been recorded.
        this.SetProperty(PropertyId.Selected, true);

        // elements must already exist, so BeginRecording has to precede this call.
        if (this.elements.Count == 0)
        {
            return;
        }

        // Only a ClipPath that is the most recently added node, and whose
        // __nab7390f026cfd5fe4575f916 returns nonzero, has its first entry passed true through
        // cmxc.
        var container = this.elements[this.elements.Count - 1] as ClipPath;
        if (container != null && container.__nab7390f026cfd5fe4575f916() != 0)
        {
            var args = container[0] as StrokeStateArgs;
            args.cmxc(true);
        }
    }

    public int GetPatternScale()
    {
        // PatternScale defaults to 1 and feeds the Indexed overrides of miter limit, secondary
        // brush and secondary dash style.
        if (HasProperty(PropertyId.PatternScale))
        {
            return (int)GetProperty(PropertyId.PatternScale);
        }

        return 1;
    }

    public void SetPatternScale(int value)
    {
        this.SetProperty(PropertyId.PatternScale, value);
    }

    public ArgbColor GetGradientBrush()
    {
        PropertyValue value;
        // Indexed derives the colour from GetFontStyle through gvpw; otherwise the styles' fffi
        // entry is used. CreateTextElement and UpdateTextElement pass the result to the text
        // element.
        if (TryGetPropertyValue(PropertyKey.GradientBrush, out value) && value == PropertyValue.Indexed)
        {
            return ValueConverter.gvpw(GetFontStyle());
        }

        return GetStyles().fffi();
    }

    public int GetSegmentCount()
    {
        PropertyValue value;
        // Indexed derives the count from GetFontStyle; CreateFont passes the result to the font
        // factory.
        if (TryGetPropertyValue(PropertyKey.SegmentCount, out value) && value == PropertyValue.Indexed)
        {
            return ValueConverter.gvpx(GetFontStyle());
        }

        if (HasProperty(PropertyId.SegmentCount))
        {
            return (int)GetProperty(PropertyId.SegmentCount);
        }

        return 1;
    }

    public void SetSegmentCount(int value)
    {
        // Non-positive counts are replaced, so -3 or 0 is stored as 10, while 4 is stored
        // unchanged.
        if (value <= 0)
        {
            value = 10;
        }

        this.SetProperty(PropertyId.SegmentCount, value);
    }

    public float GetSegmentLength()
    {
        PropertyValue value;
        // Indexed derives the length from GetFontStyle; the result reaches ecjj in
        // CreateTextElement and UpdateTextElement.
        if (TryGetPropertyValue(PropertyKey.SegmentLength, out value) && value == PropertyValue.Indexed)
        {
            return ValueConverter.gvpy(GetFontStyle());
        }

        if (HasProperty(PropertyId.SegmentLength))
        {
            return (float)GetProperty(PropertyId.SegmentLength);
        }

        return 1f;
    }

    public void SetSegmentLength(float value)
    {
        this.SetProperty(PropertyId.SegmentLength, value);
    }

    public LabelFont GetLabelFont()
    {
        if (HasProperty(PropertyId.LabelFont))
        {
            return (LabelFont)GetProperty(PropertyId.LabelFont);
        }

        return null;
    }

    public void SetLabelFont(LabelFont value)
    {
        this.SetProperty(PropertyId.LabelFont, value);
    }

    private string GetFontName()
    {
        PropertyValue value;
        // Resolution order: an Indexed override through gvpv, then the FontNames entry at
        // FontIndex, then a fixed string-table name. For example, names {"A","B"} with index 1
        // give "B".
        if (TryGetPropertyValue(PropertyKey.FontName, out value) && value == PropertyValue.Indexed)
        {
            return ValueConverter.gvpv(GetFontStyle());
        }

        // SetFontIndex clamps against the names present when it runs, and later changes to
        // FontNames leave the stored index as it was.
        if (GetFontNames() != null)
        {
            return GetFontNames()[GetFontIndex()];
        }

        return StringTable2.ezih(936651203);
    }

    public string[] GetFontNames()
    {
        // The cast is to an array reference, so an unset value returns null here rather than
        // throwing.
        return (string[])this.GetProperty(PropertyId.FontNames);
    }

    public void SetFontNames(string[] value)
    {
        this.SetProperty(PropertyId.FontNames, value);
    }

    public int GetFontIndex()
    {
        if (HasProperty(PropertyId.FontIndex))
        {
            return (int)GetProperty(PropertyId.FontIndex);
        }

        // The default index 0 selects the first font name.
        return 0;
    }

    /// <summary>
    /// The index is clamped to 0..Length-1; for example, 7 with three names becomes 2. Without
    /// FontNames the index is stored unclamped.
    /// </summary>
    public void SetFontIndex(int value)
    {
        if (value < 0)
        {
            value = 0;
        }

        if (GetFontNames() != null && value >= GetFontNames().Length)
        {
            value = GetFontNames().Length - 1;
        }

        this.SetProperty(PropertyId.FontIndex, value);
    }

    public Direction GetHorizontalAlignment()
    {
        if (HasProperty(PropertyId.HorizontalAlignment))
        {
            return (Direction)GetProperty(PropertyId.HorizontalAlignment);
        }

        // CreateTextElement uses this default when no element in the chain sets an alignment.
        return Direction.RIGHT;
    }

    public void SetHorizontalAlignment(Direction value)
    {
        this.SetProperty(PropertyId.HorizontalAlignment, value);
    }

    public TextAlignment4 GetTextOrientation()
    {
        if (HasProperty(PropertyId.TextOrientation))
        {
            return (TextAlignment4)GetProperty(PropertyId.TextOrientation);
        }

        return TextAlignment4.NormalHorizontal;
    }

    public void SetTextOrientation(TextAlignment4 value)
    {
        this.SetProperty(PropertyId.TextOrientation, value);
    }

    public VerticalAlignMode GetVerticalOrientation()
    {
        if (HasProperty(PropertyId.VerticalOrientation))
        {
            return (VerticalAlignMode)GetProperty(PropertyId.VerticalOrientation);
        }

        return VerticalAlignMode.NormalVertical;
    }

    public void SetVerticalOrientation(VerticalAlignMode value)
    {
        this.SetProperty(PropertyId.VerticalOrientation, value);
    }

    public float GetInset()
    {
        // Inset and padding default to 0 and are copied onto each new text element when it is
        // created.
        if (HasProperty(PropertyId.Inset))
        {
            return (float)GetProperty(PropertyId.Inset);
        }

        return 0f;
    }

    public void SetInset(float value)
    {
        this.SetProperty(PropertyId.Inset, value);
    }

    public float GetPadding()
    {
        if (HasProperty(PropertyId.Padding))
        {
            return (float)GetProperty(PropertyId.Padding);
        }

        return 0f;
    }

    public void SetPadding(float value)
    {
        this.SetProperty(PropertyId.Padding, value);
    }

    public int GetFontStyle()
    {
        if (HasProperty(PropertyId.FontStyle))
        {
            // FontStyle defaults to 1 and is the input for the Indexed overrides of gradient
            // brush, segment count, segment length and font name.
            return (int)GetProperty(PropertyId.FontStyle);
        }

        return 1;
    }

    public void SetFontStyle(int value)
    {
        this.SetProperty(PropertyId.FontStyle, value);
    }

    public FillStyle GetFillStyle()
    {
        PropertyValue value;
        // Indexed derives the style from GetHatchDensity through gvqa; HOLLOW is returned when
        // nothing is stored.
        if (TryGetPropertyValue(PropertyKey.FillStyle, out value) && value == PropertyValue.Indexed)
        {
            return ValueConverter.gvqa(GetHatchDensity());
        }

        if (HasProperty(PropertyId.FillStyle))
        {
            return (FillStyle)GetProperty(PropertyId.FillStyle);
        }

        return FillStyle.HOLLOW;
    }

    public void SetFillStyle(FillStyle value)
    {
        this.SetProperty(PropertyId.FillStyle, value);
    }

    public ArgbColor GetForegroundBrush()
    {
        PropertyValue value;
        // Indexed derives the colour from GetHatchDensity. Any other registered value converts the
        // styles' fffm entry, and without an override the styles' fffl entry is returned. The
        // brush builders fall back to ArgbColor.bpuf when the result is null.
        if (TryGetPropertyValue(PropertyKey.ForegroundBrush, out value))
        {
            if (value == PropertyValue.Indexed)
            {
                return ValueConverter.gvpz(GetHatchDensity());
            }

            return BrushConverter.fegs(GetStyles().fffm());
        }

        return GetStyles().fffl();
    }

    public HatchStyle GetHatchStyle()
    {
        PropertyValue value;
        // The override is looked up under the ForegroundBrush key, so registering Indexed for
        // ForegroundBrush also switches the hatch style to the gvqb value.
        if (TryGetPropertyValue(PropertyKey.ForegroundBrush, out value) && value == PropertyValue.Indexed)
        {
            return ValueConverter.gvqb(GetHatchDensity());
        }

        if (HasProperty(PropertyId.HatchStyle))
        {
            return (HatchStyle)GetProperty(PropertyId.HatchStyle);
        }

        return HatchStyle.Horizontal;
    }

    public void SetHatchStyle(HatchStyle value)
    {
        this.SetProperty(PropertyId.HatchStyle, value);
    }

    public int GetHatchDensity()
    {
        // HatchDensity defaults to 1 and feeds the fill style, foreground brush and hatch style
        // overrides.
        if (HasProperty(PropertyId.HatchDensity))
        {
            return (int)GetProperty(PropertyId.HatchDensity);
        }

        return 1;
    }

    public void SetHatchDensity(int value)
    {
        this.SetProperty(PropertyId.HatchDensity, value);
    }

    public ArgbColor GetBorderBrush()
    {
        PropertyValue value;
        // Indexed derives the colour from GetMarkerIndex; otherwise the styles' fffo entry is
        // used.
        if (TryGetPropertyValue(PropertyKey.BorderBrush, out value) && value == PropertyValue.Indexed)
        {
            return ValueConverter.gvpt(GetMarkerIndex());
        }

        return GetStyles().fffo();
    }

    public MarkerShape GetMarkerShape()
    {
        PropertyValue value;
        // The public constructor stores ASTERISK on every element it builds, so DOT applies only
        // when no element in the chain holds a MarkerShape.
        if (TryGetPropertyValue(PropertyKey.MarkerShape, out value) && value == PropertyValue.Indexed)
        {
            return ValueConverter.gvps(GetMarkerIndex());
        }

        if (HasProperty(PropertyId.MarkerShape))
        {
            return (MarkerShape)GetProperty(PropertyId.MarkerShape);
        }

        return MarkerShape.DOT;
    }

    public void SetMarkerShape(MarkerShape value)
    {
        this.SetProperty(PropertyId.MarkerShape, value);
    }

    public double GetMarkerSize()
    {
        PropertyValue value;
        // Any registered value other than Indexed yields five units per marker index, so index 3
        // gives 15. Indexed derives the size through gvpu. Without an override, the stored size or
        // 5 is returned.
        if (TryGetPropertyValue(PropertyKey.MarkerSize, out value))
        {
            if (value == PropertyValue.Indexed)
            {
                return ValueConverter.gvpu(GetMarkerIndex());
            }

            return GetMarkerIndex() * 5;
        }

        if (HasProperty(PropertyId.MarkerSize))
        {
            return (double)GetProperty(PropertyId.MarkerSize);
        }

        return 5d;
    }

    public void SetMarkerSize(double value)
    {
        this.SetProperty(PropertyId.MarkerSize, value);
    }

    public int GetMarkerIndex()
    {
        if (HasProperty(PropertyId.MarkerIndex))
        {
            return (int)GetProperty(PropertyId.MarkerIndex);
        }

        // MarkerIndex defaults to 1, so by default a non-Indexed MarkerSize override gives 5.
        return 1;
    }

    public void SetMarkerIndex(int value)
    {
        this.SetProperty(PropertyId.MarkerIndex, value);
    }

    public void LoadFont(string fontName)
    {
        FontLoader2.bkqz(fontName);
    }

    public void ReleaseInstance()
    {
        // Disposes the element on top of the instance stack, which need not be this one. The stack
        // must be non-empty, since CurrentInstance otherwise returns null.
        CurrentInstance().Dispose();
    }

    public TransformState GetTransform()
    {
        if (IsRoot())
        {
            // Only the root's transform is ever returned, so all elements of a tree share one
            // TransformState.
            return this.transform;
        }

        return GetParent().GetTransform();
    }

    public void SetLayer(int value)
    {
        this.SetProperty(PropertyId.Layer, value);
    }

    public void ClearCache()
    {
        FontLoader2.bkra();
    }

    public void ReleaseCurrent()
    {
        // Same as ReleaseInstance: it disposes the current top of the instance stack, not
        // necessarily this element.
        CurrentInstance().Dispose();
    }

    public FillPaint CreateFillBrush()
    {
        FillPaint brush = null;

        // The fill style is resolved again for each comparison. A hatch draws with the line brush
        // colour, while PATTERN uses the foreground colour; both use ArgbColor.bpzi as the second
        // colour.
        if (FillStyle.HATCH == GetFillStyle())
        {
            brush = new PatternBrush(GetHatchStyle(), GetLineBrush(), ArgbColor.bpzi);
        }
        else if (FillStyle.SOLID == GetFillStyle())
        {
            // An unset foreground colour falls back to ArgbColor.bpuf.
            brush = new SolidBrush(GetForegroundBrush() != null ? GetForegroundBrush() : ArgbColor.bpuf);
        }
        else if ((int)GetFillStyle() == 0)
        {
            brush = new SolidBrush(GetForegroundBrush() != null ? GetForegroundBrush() : ArgbColor.bpuf);
        }
        else if (FillStyle.PATTERN == GetFillStyle())
        {
            brush = new PatternBrush(GetHatchStyle(), GetForegroundBrush() != null ? GetForegroundBrush() : ArgbColor.bpuf, ArgbColor.bpzi);
        }
        else if (FillStyle.EMPTY == GetFillStyle())
        {
            // EMPTY gives a brush of ArgbColor.bpzi; a style matching no branch leaves the result
            // null.
            brush = new SolidBrush(ArgbColor.bpzi);
        }

        return brush;
    }

    public LinePen CreateSecondaryPen()
    {
        LinePen pen = null;

        // Without a secondary colour no pen is built, and callers such as ApplyFill pass the null
        // on.
        if (GetSecondaryBrush() != null)
        {
            // The pen width is the resolved miter limit.
            pen = new LinePen(GetSecondaryBrush(), GetMiterLimit());

            PropertyValue value;
            // Dash precedence: an Indexed override derived from GetPatternScale through gvqe
            // first, then a stored SecondaryDashStyle.
            if (TryGetPropertyValue(PropertyKey.SecondaryDashStyle, out value) && PropertyValue.Indexed == value)
            {
                pen.btet(ValueConverter.gvqe(GetPatternScale()));
            }
            else if (HasProperty(PropertyId.SecondaryDashStyle))
            {
                // Non-negative values are treated as dash styles, and negative ones as indexes
                // into the root's custom dash list. For example, -2 uses GetCustomDashes()[-2]
                // when bukx(-2) accepts it, and otherwise no dash is set.
                if ((int)GetSecondaryDashStyle() >= 0)
                {
                    pen.btet(GetSecondaryDashStyle());
                }
                else
                {
                    int index = (int)GetSecondaryDashStyle();
                    if (GetCustomDashes().bukx(index))
                    {
                        pen.btev(GetCustomDashes()[index]);
                    }
                }
            }

            if (HasProperty(PropertyId.EndCap))
            {
                // The end cap value is applied through both btef and bteh.
                pen.btef(GetEndCap());
                pen.bteh(GetEndCap());
            }

            if (HasProperty(PropertyId.EndDashCap))
            {
                pen.bter(GetEndDashCap());
            }

            if (HasProperty(PropertyId.SecondaryLineJoin))
            {
                pen.btej((LineJoin)GetProperty(PropertyId.SecondaryLineJoin));
            }
        }

        return pen;
    }

    public LinePen CreatePen()
    {
        LinePen pen = null;

        if (GetLineBrush() != null)
        {
            // This mirrors CreateSecondaryPen, but the colour comes from GetLineBrush, the width
            // from GetLineWidth and the Indexed dash override from GetOpacity through gvpq.
            pen = new LinePen(GetLineBrush(), GetLineWidth());

            PropertyValue value;
            if (TryGetPropertyValue(PropertyKey.DashStyle, out value) && PropertyValue.Indexed == value)
            {
                pen.btet(ValueConverter.gvpq(GetOpacity()));
            }
            else if (HasProperty(PropertyId.DashStyle))
            {
                // Same negative-index convention for custom dashes as in CreateSecondaryPen.
                if ((int)GetDashStyle() >= 0)
                {
                    pen.btet(GetDashStyle());
                }
                else
                {
                    int index = (int)GetDashStyle();
                    if (GetCustomDashes().bukx(index))
                    {
                        pen.btev(GetCustomDashes()[index]);
                    }
                }
            }

            if (HasProperty(PropertyId.StartCap))
            {
                // The start cap value is applied through both btef and bteh.
                pen.btef(GetStartCap());
                pen.bteh(GetStartCap());
            }

            if (HasProperty(PropertyId.DashCap))
            {
                pen.bter(GetDashCap());
            }

            if (HasProperty(PropertyId.LineJoin))
            {
                pen.btej(GetLineJoin());
            }
        }

        return pen;
    }

    public BorderStyle2 CreateFont()
    {
        var factory = new FontFactory2();
        // A new factory is built on each call; the resolved font name and segment count are passed
        // to gjqj.
        return factory.gjqj(GetFontName(), GetSegmentCount());
    }

    public virtual bool CanSelect(ISelectable2 item)
    {
        // Default policies: every item may be selected and none dragged unless a subclass
        // overrides these.
        return true;
    }

    public virtual bool CanDrag(ISelectable2 item)
    {
        return false;
    }

    private Dictionary<PropertyKey, PropertyValue> GetPropertyValues()
    {
        if (IsRoot())
        {
            // The override table exists only at the root, so SetPropertyValue on any element
            // affects lookups in the whole tree.
            return this.propertyValues;
        }

        return GetParent().GetPropertyValues();
    }

    public StyleSet2 GetStyles()
    {
        if (IsRoot())
        {
            return this.styles;
        }

        return GetParent().GetStyles();
    }

    public DashPatternList GetCustomDashes()
    {
        if (IsRoot())
        {
            // Custom dash patterns are shared by the tree, so negative dash style indexes on any
            // element refer to the root's list.
            return this.customDashes;
        }

        return GetParent().GetCustomDashes();
    }

    public bool IsRecording()
    {
        if (IsRoot())
        {
            return this.recording;
        }

        return GetParent().IsRecording();
    }

    public ChildItem[] GetChildren()
    {
        // Returns a copy, so callers cannot alter the child list; each EndRecording appends one
        // item.
        var parts = new ChildItem[this.children.Count];
        this.children.CopyTo(parts);
        return parts;
    }

    public bool IsFixed()
    {
        return this.isFixed;
    }

    public void SetFixed(bool value)
    {
        this.isFixed = value;
    }

    public RectangleF GetBounds()
    {
        return this.bounds;
    }

    public void BeginRecording()
    {
        // Each recording session starts with a fresh node list; earlier sessions survive only as
        // child items.
        this.recording = true;
        this.elements = new ElementList();
    }

    public void EndRecording()
    {
        // The layout is built while the collected nodes are still present and before the flag is
        // cleared.
        this.StoreResult();
        this.recording = false;
    }

    protected virtual void StoreResult()
    {
        // Subclasses can change the group type through CreateBuilder or override this whole step.
        var result = this.BuildLayout();
        this.children.Add(this.WrapResult(result));
    }

    protected virtual ElementGroup CreateBuilder()
    {
        return new ElementGroup();
    }

    protected ElementGroup BuildLayout()
    {
        var result = this.CreateBuilder();

        this.elements.ezgx();
        if (this.fillBrush != null)
        {
            SizeF size;
            PointF location;
            // The background covers both the document area and the recorded bounds. For a 100x50
            // document at (0,0) and bounds (10,-5,120,40), the rectangle is at (0,-5) with size
            // 120x50.
            if (GetDocument().dmuv())
            {
                SizeF documentSize = GetDocumentSize();
                RectangleF currentBounds = GetBounds();
                size = new SizeF(Math.Max(documentSize.Width, currentBounds.Width),
                    Math.Max(documentSize.Height, currentBounds.Height));

                RectangleF area = GetDocument().dmus();
                location = new PointF(Math.Min(area.X, currentBounds.X),
                    Math.Min(area.Y, currentBounds.Y));
            }
            else
            {
                size = GetBounds().Size;
                location = GetBounds().Location;
            }

            var container = ClipPath.crup(new RectangleF(location, size));
            container.__n32db76235a4b915392117eaf(new SolidBrush(this.fillBrush));

            // The background is added to the group before bwjg appends the recorded nodes.
            result.__n015ae0946d4d309b01699e0f(container);

            var boundsTracker = new BoundsTracker();
            container.Visit((IBoundsVisitor)boundsTracker);

            // Update page boundaries for bookmarking
            if (!boundsTracker.cncw().Location.X.Equals(float.NaN) &&
                !boundsTracker.cncw().Location.Y.Equals(float.NaN) &&
                !boundsTracker.cncw().Size.Width.Equals(float.NaN) &&
                !boundsTracker.cncw().Size.Height.Equals(float.NaN))
            {
                // float.Equals treats NaN as equal to NaN, unlike ==, so any NaN part skips the
                // update. Empty current bounds are replaced rather than unioned, so the zero
                // rectangle at the origin is not pulled in.
                this.bounds = this.bounds.IsEmpty ?
                  boundsTracker.cncw() : RectangleF.Union(this.bounds, boundsTracker.cncw());
            }
        }

        result.bwjg(this.elements.ezgw());
        return result;
    }

    private ChildItem WrapResult(ElementGroup result)
    {
        var isLeftToRight = true;
        var isTopToDown = true;
        if (GetDocument().dmuv())
        {
            isLeftToRight = GetDocument().dmut();
            isTopToDown = GetDocument().dmuu();
        }

        // The matrix has an x factor of -1 for right-to-left and a y factor of -1 for top-to-down,
        // with no translation. Without dmuv, the direction is left-to-right and top-to-down.
        result.__nc363e933b88a7a69dd0ba03f(new AffineMatrix(isLeftToRight ? 1f : -1f, 0f, 0f, isTopToDown ? -1f : 1f, 0f, 0f));

        SizeF maxSize;
        if (GetDocument().dmuv())
        {
            // The same size rule as the background in BuildLayout: the larger of the document size
            // and the bounds on each axis.
            SizeF documentSize = GetDocumentSize();
            RectangleF currentBounds = GetBounds();
            maxSize = new SizeF(Math.Max(documentSize.Width, currentBounds.Width),
                Math.Max(documentSize.Height, currentBounds.Height));
        }
        else
        {
            maxSize = GetBounds().Size;
        }

        var originalSize = maxSize;
        // Unfixed size, for example left-to-right, top-to-down, bounds (10,20,200,100) and no
        // document: offsetX = -10 and offsetY = -100 + 20 = -80, passed to djsw with
        // MatrixOrder.Prepend.
        if (!IsSizeFixed())
        {
            var offsetX = 0f;
            var offsetY = 0f;

            if (isTopToDown)
            {
                offsetY = -maxSize.Height;
            }

            if (!isLeftToRight)
            {
                offsetX = -maxSize.Width;
            }

            // Translate to origin for drawing (does not change rect width or height)
            if (GetBounds().X != 0f)
            {
                if (isLeftToRight)
                {
                    offsetX += -1f * GetBounds().X;
                }
                else
                {
                    offsetX += GetBounds().X;
                }
            }

            if (GetBounds().Y != 0f)
            {
                if (isTopToDown)
                {
                    offsetY += GetBounds().Y;
                }
                else
                {
                    offsetY += -1f * GetBounds().Y;
                }
            }

            result.__n3309bfb0f20b9852848f0142().djsw(offsetX, offsetY, MatrixOrder.Prepend);
        }
        else
        {
            var valueSize = GetExplicitSize();

            // Scale size
            var scaleWidth = valueSize.Width / maxSize.Width;
            // These are float divisions, so a zero width or height in maxSize gives an infinite or
            // NaN factor instead of an exception.
            var scaleHeight = valueSize.Height / maxSize.Height;

            // The smaller factor is applied to both sides, so the group fits the explicit size
            // with its aspect ratio kept. For example, 200x100 into 100x100 gives factors 0.5 and
            // 1, and the else branch yields 100x50. double.Epsilon is the smallest positive
            // double, so the first branch needs equal factors.
            if (Math.Abs(scaleWidth - scaleHeight) < double.Epsilon)
            {
                maxSize = new SizeF(GetExplicitSize().Width, GetExplicitSize().Height);
            }
            else if (scaleWidth > scaleHeight)
            {
                maxSize = new SizeF(maxSize.Width * scaleHeight, GetExplicitSize().Height);
            }
            else
            {
                maxSize = new SizeF(GetExplicitSize().Width, maxSize.Height * scaleWidth);
            }

            // Final factors relative to the unscaled size; in the 200x100 to 100x50 case both are
            // 0.5.
            var scaleX = maxSize.Width * 100f / originalSize.Width / 100f;
            var scaleY = maxSize.Height * 100f / originalSize.Height / 100f;

            var offsetX = 0f;
            var offsetY = 0f;

            if (isTopToDown)
            {
                offsetY = -maxSize.Height;
            }

            if (!isLeftToRight)
            {
                offsetX = -maxSize.Width;
            }

            // Translate to origin for drawing (does not change rect width or height)
            if (GetBounds().X != 0f)
            {
                // Offsets taken from the bounds are multiplied by the factors, matching the scaled
                // coordinates that djsv sets up after the offset.
                if (isLeftToRight)
                {
                    offsetX += -1f * GetBounds().X * scaleX;
                }
                else
                {
                    offsetX += GetBounds().X * scaleX;
                }
            }

            if (GetBounds().Y != 0f)
            {
                if (isTopToDown)
                {
                    offsetY += GetBounds().Y * scaleY;
                }
                else
                {
                    offsetY += -1f * GetBounds().Y * scaleY;
                }
            }

            result.__n3309bfb0f20b9852848f0142().djsw(offsetX, offsetY, MatrixOrder.Prepend);
            // The factors are prepended after the offset, so both calls act on the group's matrix
            // in that order.
            result.__n3309bfb0f20b9852848f0142().djsv(scaleX, scaleY, MatrixOrder.Prepend);
        }

        // The child item takes the fitted size, so a fixed-size element reports its scaled
        // dimensions, not its recorded ones.
        var item = new ChildItem(maxSize.Width, maxSize.Height);
        item.__n015ae0946d4d309b01699e0f(result);

        return item;
    }

    public void ApplyFill(ClipPath container)
    {
        // Fill style 0 sets only the pen and returns, leaving the container's brush as it was. It
        // uses the secondary pen when visible, otherwise a pen of the foreground colour or
        // ArgbColor.bpuf.
        if ((int)GetFillStyle() == 0)
        {
            if (IsVisible())
            {
                container.__n46af3469c95d1f22e2071365(CreateSecondaryPen());
                return;
            }

            container.__n46af3469c95d1f22e2071365(new LinePen(GetForegroundBrush() != null ? GetForegroundBrush() : ArgbColor.bpuf));
            return;
        }

        FillPaint previousBrush = null;
        LinePen pen = null;

        if (FillStyle.HATCH == GetFillStyle())
        {
            previousBrush = new PatternBrush(GetHatchStyle(), GetForegroundBrush() != null ? GetForegroundBrush() : ArgbColor.bpuf, ArgbColor.bpzi);

            // Visible counts as true when unset, so hatched fills get an outline by default.
            if (IsVisible())
            {
                pen = CreateSecondaryPen();
            }
        }
        else if (FillStyle.SOLID == GetFillStyle())
        {
            previousBrush = new SolidBrush(GetForegroundBrush() != null ? GetForegroundBrush() : ArgbColor.bpuf);

            // SOLID gets an outline only when Visible is explicitly set to true somewhere in the
            // chain, while HATCH and EMPTY are also outlined when Visible is unset.
            if (HasProperty(PropertyId.Visible) && IsVisible())
            {
                pen = CreateSecondaryPen();
            }
        }
        else if (FillStyle.PATTERN == GetFillStyle())
        {
            // PATTERN never gets an outline pen.
            previousBrush = new PatternBrush(GetHatchStyle(), GetForegroundBrush() != null ? GetForegroundBrush() : ArgbColor.bpuf, ArgbColor.bpzi);
        }
        else if (FillStyle.EMPTY == GetFillStyle())
        {
            previousBrush = null;

            if (IsVisible())
            {
                pen = CreateSecondaryPen();
            }
        }

        // Both values are assigned even when null, replacing what the container had; a style
        // matching no branch clears both.
        container.__n32db76235a4b915392117eaf(previousBrush);
        container.__n46af3469c95d1f22e2071365(pen);
    }

    public virtual void AddElement(DocumentNode4 element)
    {
        // Nodes can only be added while the root is recording.
        if (!IsRecording())
        {
            throw new NotSupportedException(string.Empty);
        }

        // The clip region is attached only to ClipPath nodes; other nodes are added unchanged.
        if (this.clipPath != null)
        {
            var path = element as ClipPath;
            if (path != null)
            {
                path.__n04ab8e344d538dcd767bed23(this.clipPath);
            }
        }

        this.elements.Add(element);
        var rectangleTracker = new BoundsTracker();
        // The same NaN-guarded union as in BuildLayout, so the bounds grow with every node and
        // never shrink.
        element.Visit((IBoundsVisitor)rectangleTracker);

        // Update page boundaries for bookmarking
        if (!rectangleTracker.cncw().Location.X.Equals(float.NaN) &&
            !rectangleTracker.cncw().Location.Y.Equals(float.NaN) &&
            !rectangleTracker.cncw().Size.Width.Equals(float.NaN) &&
            !rectangleTracker.cncw().Size.Height.Equals(float.NaN))
        {
            this.bounds = this.bounds.IsEmpty ?
              rectangleTracker.cncw() : RectangleF.Union(this.bounds, rectangleTracker.cncw());
        }
    }

    /// <summary>
    /// Draws the specified string at the specified location using the current font and brush
    /// </summary>
    /// <param name="text">Text string to draw</param>
    /// <param name="point">Point, where text is to be drawn</param>
    /// <param name="showText">When false, the created element stays current for later text updates</param>
    /// <returns>Text element</returns>
    public TextElement CreateTextElement(string text, PointF point, bool showText)
    {
        return this.CreateTextElement(text, point, SizeF.Empty, showText);
    }

    /// <summary>
    /// Draws the specified string at the specified location using the current font and brush
    /// </summary>
    /// <param name="text">Text string to draw</param>
    /// <param name="point">Point, where text is to be drawn</param>
    /// <param name="maxSize">Maximum size of the text</param>
    /// <param name="showText">When false, the created element stays current for later text updates</param>
    /// <returns>Text element</returns>
    public TextElement CreateTextElement(string text, PointF point, SizeF maxSize, bool showText)
    {
        var textContainer = new TextElement(maxSize);
        // Alignment, orientation, inset and padding are copied when the element is created; later
        // property changes do not reach it.
        textContainer.ecjl(GetHorizontalAlignment());
        textContainer.ecjn(GetTextOrientation());
        textContainer.ecjp(GetVerticalOrientation());
        textContainer.ecjr(GetInset());
        textContainer.ecjt(GetPadding());

        if (GetDocument().dmuv())
        {
            // The mirroring matches the matrix WrapResult sets on the group, and the point is
            // negated on each mirrored axis. With left-to-right and top-to-down, point (5,8)
            // becomes the offset (5,-8).
            var isLeftToRight = GetDocument().dmut();
            var isTopToDown = GetDocument().dmuu();

            // Mirror text in case of negative scales
            textContainer.__nc363e933b88a7a69dd0ba03f(new AffineMatrix(isLeftToRight ? 1f : -1f, 0f, 0f, isTopToDown ? -1f : 1f, 0f, 0f));

            // Translate into cell
            textContainer.__n3309bfb0f20b9852848f0142().djsw(isLeftToRight ? point.X : -point.X, isTopToDown ? -point.Y : point.Y);
        }

        textContainer.ecjj(text, CreateFont(), GetGradientBrush(), GetSegmentLength());
        // Requires recording to be active, and the text's bounds join the element bounds like any
        // other node.
        AddElement(textContainer);

        if (!showText)
        {
            // A shown text is not kept, and the previously open text element, if any, stays
            // current.
            this.currentText = textContainer;
        }

        return textContainer;
    }

    public void UpdateTextElement(string text, bool showText)
    {
        // Needs an earlier CreateTextElement with showText false. Font, colour and segment length
        // are resolved again at this call. showText true closes the element, so a later update
        // needs a new CreateTextElement first.
        this.currentText.ecjj(text, CreateFont(), GetGradientBrush(), GetSegmentLength());
        if (showText)
        {
            this.currentText = null;
        }
    }

    ///<summary>
    ///Set clipping path
    ///</summary>
    ///<param name="rect">Rectangular clipping area</param>
    public void SetClipRegion(RectangleF rect)
    {
        // Replaces any earlier clip region and affects only ClipPath nodes added after this call.
        this.clipPath = ClipPath.crup(rect);
    }

    public void SetFillBrush(ArgbColor brush)
    {
        // Read only when the layout is built at EndRecording, so it can be set at any time before
        // then; null disables the background.
        this.fillBrush = brush;
    }

    public void SetPropertyValue(PropertyKey key, PropertyValue value)
    {
        // Adds or overwrites the entry in the root's table; nothing here removes an override once
        // registered.
        if (GetPropertyValues().ContainsKey(key))
        {
            GetPropertyValues()[key] = value;
        }
        else
        {
            GetPropertyValues().Add(key, value);
        }
    }

    public bool HasPropertyValue(PropertyKey key)
    {
        return GetPropertyValues().ContainsKey(key);
    }

    public bool TryGetPropertyValue(PropertyKey key, out PropertyValue value)
    {
        var found = GetPropertyValues().TryGetValue(key, out value);
        if (!found)
        {
            // None is returned when the key is missing, so callers that compare against Indexed
            // treat a missing key like None.
            value = PropertyValue.None;
        }

        return found;
    }

    public void Dispose()
    {
        this.ReleaseResources(true);
    }

    protected virtual void ReleaseResources(bool disposing)
    {
        // Pops every element above this one and then this one. If this element is not on the
        // stack, the whole stack is emptied. Popped elements are not disposed themselves.
        while (GetInstanceStack().Count != 0)
        {
            var element = GetInstanceStack().Pop();
            if (ReferenceEquals(this, element))
            {
                break;
            }
        }

        // Once the stack is empty its store entry is removed, and GetInstanceStack creates a new
        // one on next use.
        if (GetInstanceStack().Count == 0)
        {
            ThreadStaticStore<string, Stack<DrawingElement>>.arin().arir(StringTable2.ezih(936651239));
        }
    }
}
