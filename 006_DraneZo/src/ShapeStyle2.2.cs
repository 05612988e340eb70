/// <summary>
/// Holds a drawing style that inherits settings from a parent style and turns recorded path
/// elements into sized, positioned boxes. Every constructed style is pushed onto one stack kept in
/// a shared registry, and the public constructor takes the current top as its parent, so styles
/// nest until Dispose pops back through them. Plain values resolve up the parent chain, while the
/// mapping dictionary, theme store, palette, resources, source document and path-open flag come
/// from the root. Drawing runs StartPath, then Record or DrawText calls that grow the bounds, then
/// EndPath, which wraps the elements in a transformed box.
/// </summary>
internal class ShapeStyle2 : System.IDisposable
{
    /// <summary>
    /// Null for the root style; every chained lookup stops at the style whose parent is null.
    /// </summary>
    private readonly ShapeStyle2 parent;
    /// <summary>
    /// Created by StartPath; Record, BeginRecording and EndPath dereference it, so StartPath must
    /// come first on this instance.
    /// </summary>
    private PathBuilder2 pathBuilder;
    private bool isDirty;
    private ThemeSet store;
    /// <summary>
    /// Union of the bounding boxes of every recorded element, plus the clip-brush background once
    /// EndPath adds it; empty until the first box with no NaN component arrives.
    /// </summary>
    private System.Drawing.RectangleF bounds;
    /// <summary>
    /// Set only by the size-taking constructor; when true, CreateBox scales content to fit
    /// fixedExtent instead of only offsetting it.
    /// </summary>
    private bool isSizeFixed;
    private System.Drawing.SizeF fixedExtent;
    private PathDocument source;
    /// <summary>
    /// Boxes produced by each EndPath on this instance, in order; CopyDrawItems hands out a
    /// snapshot.
    /// </summary>
    private System.Collections.Generic.List<ResizableBox> drawItems;
    /// <summary>
    /// Root-level map deciding whether a property is derived by ValueConverter5 from a counter
    /// value; child styles read the root's copy through GetProperties.
    /// </summary>
    private System.Collections.Generic.Dictionary<PropertyKey3, PropertyValue> properties;
    /// <summary>
    /// Applied to each PathElement recorded after SetClip; elements recorded earlier keep whatever
    /// clip they had.
    /// </summary>
    private PathElement clip;
    private ItemRegistry2 palette;
    /// <summary>
    /// Read only on the root through IsSupported, so Record on any style depends on the root's
    /// StartPath/EndPath state.
    /// </summary>
    private bool isInPath;
    /// <summary>
    /// When non-null, BuildDrawable adds a filled background rectangle behind the recorded
    /// elements.
    /// </summary>
    private ColorValue6 clipBrush;
    /// <summary>
    /// Text arranger left open by DrawText with isComplete false, so UpdateText can append more
    /// text to it.
    /// </summary>
    private ItemArranger currentText;

    /// <summary>
    /// Overridable hooks with fixed answers here: draw everything, skip nothing.
    /// </summary>
    public virtual bool ShouldDraw(NameBase3 name) { return true; }
    public virtual bool ShouldSkip(NameBase3 name) { return false; }
    
    /// <summary>
    /// Values set on this style only; GetValue and HasValue fall back to ancestors for ids missing
    /// here.
    /// </summary>
    private readonly PropertyStore<object> values = new PropertyStore<object>();

    private JzeItemCollection resources = new JzeItemCollection();

    protected ShapeStyle2(ShapeStyle2 parent)
    {
        // The parent is stored before the push, so the new style becomes Current with its chain
        // already linked.
        this.parent = parent;
        GetStack().Push(this);
    }

    public ShapeStyle2(PathDocument source)
        : this(Current())
    {
        this.source = source;
        this.store = new ThemeSet();
        this.drawItems = new System.Collections.Generic.List<ResizableBox>();
        // These setters write to this style's own values, so a nested style built this way starts
        // with stroke width 1, miter limit 1 and the ASTERISK marker instead of inheriting its
        // parent's.
        SetStrokeWidth(1f);
        SetMiterLimit(1f);
        this.properties = new System.Collections.Generic.Dictionary<PropertyKey3, PropertyValue>();
        this.palette = new ItemRegistry2();
        SetMarker(MarkerShape2.ASTERISK);
    }

    public ShapeStyle2(PathDocument source, System.Drawing.SizeF fixedExtent)
        : this(source)
    {
        this.isSizeFixed = true;
        this.fixedExtent = fixedExtent;
    }

    private static System.Collections.Generic.Stack<ShapeStyle2> GetStack()
    {
        // The stack lives in a shared registry under one looked-up key, so every style in the
        // process sees the same stack; it is created lazily and recreated after ReleaseResources
        // removes it.
        var registry = Registry7<string, System.Collections.Generic.Stack<ShapeStyle2>>.GetInstance();
        if (!registry.ContainsKey(StringTable5.Lookup(-844735222)))
        {
            registry.Add(StringTable5.Lookup(-844735222), new System.Collections.Generic.Stack<ShapeStyle2>());
        }

        return registry.Get(StringTable5.Lookup(-844735222));
    }

    public static ShapeStyle2 Current()
    {
        var stack = GetStack();
        if (stack.Count == 0)
        {
            // No open style: callers get null, and the public constructor then builds a root.
            return default;
        }

        return stack.Peek();
    }

    public PathDocument RootSource()
    {
        // Only the root's document is consulted; a nested style's own source field is not read
        // here.
        if (IsRoot())
        {
            return this.source;
        }

        return GetParent().RootSource();
    }

    public System.Drawing.SizeF ContentSize()
    {
        // When the root document has data, its bounds define the content size; otherwise the size
        // of the elements recorded on this style is used.
        if (RootSource().GetHasData())
        {
            return RootSource().GetBounds().Size;
        }

        return GetBounds().Size;
    }

    public bool IsSizeFixed()
    {
        return this.isSizeFixed;
    }

    public System.Drawing.SizeF GetFixedExtent()
    {
        return this.fixedExtent;
    }

    protected ShapeStyle2 GetParent()
    {
        return this.parent;
    }

    private bool IsRoot()
    {
        return GetParent() == default;
    }

    public virtual object GetValue(PropertyId2 id)
    {
        // Own value first, then each ancestor in turn; null when no style in the chain has the id.
        if (this.values.Contains(id))
        {
            return this.values.Get(id);
        }
        else if (!IsRoot())
        {
            return GetParent().GetValue(id);
        }

        return default;
    }

    public virtual void SetValue(PropertyId2 id, object value)
    {
        // Writes locally only, so it overrides the value for this style and styles created under
        // it, while the parent keeps its own.
        this.values.Set(id, value);
    }

    public virtual bool HasValue(PropertyId2 id)
    {
        if (this.values.Contains(id))
        {
            return true;
        }
        else if (!IsRoot())
        {
            return GetParent().HasValue(id);
        }

        return false;
    }

    public float StrokeWidth()
    {
        PropertyValue value;
        // A mapped key derives the width from CompoundCount through ValueConverter5; a key present
        // but not mapped uses CompoundCount itself, so a compound count of 3 gives width 3.
        if (TryGetProperty(PropertyKey3.StrokeWidth, out value))
        {
            if (value == PropertyValue.Mapped)
            {
                return ValueConverter5.ToStrokeWidth(CompoundCount());
            }

            return CompoundCount();
        }

        // Without any key entry the stored width applies, defaulting to 1.
        if (HasValue(PropertyId2.StrokeWidth))
        {
            return (float)GetValue(PropertyId2.StrokeWidth);
        }

        return 1f;
    }

    public void SetStrokeWidth(float width)
    {
        SetValue(PropertyId2.StrokeWidth, width);
    }

    public ColorValue6 Brush()
    {
        PropertyValue value;
        // With no key entry the store's outline colour is used; a non-mapped entry looks up the
        // palette colour at the store's outline colour index instead.
        if (!TryGetProperty(PropertyKey3.Brush, out value))
        {
            return GetStore().GetOutlineColor();
        }

        if (value == PropertyValue.Mapped)
        {
            return ValueConverter5.ToBrush(CompoundCount());
        }

        return ColorPalette4.GetColor(GetStore().GetOutlineColorIndex());
    }

    /// <summary>
    /// Has no default: a value must be set on this style or an ancestor first, since GetValue
    /// yields null otherwise and the unboxing cast fails. The same holds for the other cap, join
    /// and dash getters below.
    /// </summary>
    public System.Drawing.Drawing2D.DashStyle StrokeDashStyle()
    {
        return (System.Drawing.Drawing2D.DashStyle)GetValue(PropertyId2.StrokeDashStyle);
    }

    public void SetStrokeDashStyle(System.Drawing.Drawing2D.DashStyle style)
    {
        SetValue(PropertyId2.StrokeDashStyle, style);
    }

    public System.Drawing.Drawing2D.LineCap StartCap()
    {
        return (System.Drawing.Drawing2D.LineCap)GetValue(PropertyId2.StartCap);
    }

    public void SetStartCap(System.Drawing.Drawing2D.LineCap cap)
    {
        SetValue(PropertyId2.StartCap, cap);
    }

    public System.Drawing.Drawing2D.DashCap StartDashCap()
    {
        return (System.Drawing.Drawing2D.DashCap)GetValue(PropertyId2.StartDashCap);
    }

    public void SetStartDashCap(System.Drawing.Drawing2D.DashCap cap)
    {
        SetValue(PropertyId2.StartDashCap, cap);
    }

    public int CompoundCount()
    {
        if (HasValue(PropertyId2.CompoundCount))
        {
            return (int)GetValue(PropertyId2.CompoundCount);
        }

        return 1;
    }

    public void SetCompoundCount(int count)
    {
        SetValue(PropertyId2.CompoundCount, count);
    }

    public System.Drawing.Drawing2D.LineJoin LineJoin()
    {
        return (System.Drawing.Drawing2D.LineJoin)GetValue(PropertyId2.LineJoin);
    }

    public void SetLineJoin(System.Drawing.Drawing2D.LineJoin join)
    {
        SetValue(PropertyId2.LineJoin, join);
    }

    public float MiterLimit()
    {
        PropertyValue value;
        // Only a mapped key changes the result, deriving it from ClipMode; an unmapped entry falls
        // through to the stored value.
        if (TryGetProperty(PropertyKey3.MiterLimit, out value) && value == PropertyValue.Mapped)
        {
            return ValueConverter5.ToMiterLimit(ClipMode());
        }

        if (HasValue(PropertyId2.MiterLimit))
        {
            return (float)GetValue(PropertyId2.MiterLimit);
        }

        return 1f;
    }

    public void SetMiterLimit(float limit)
    {
        SetValue(PropertyId2.MiterLimit, limit);
    }

    public ColorValue6 FillColor()
    {
        PropertyValue value;
        // A mapped key derives this colour from ClipMode; otherwise the store's line colour is
        // used, whether or not an unmapped entry exists.
        if (TryGetProperty(PropertyKey3.FillColor, out value) && value == PropertyValue.Mapped)
        {
            return ValueConverter5.ToFillColor(ClipMode());
        }

        return GetStore().GetLineColor();
    }

    public System.Drawing.Drawing2D.DashStyle PatternDashStyle()
    {
        return (System.Drawing.Drawing2D.DashStyle)GetValue(PropertyId2.PatternDashStyle);
    }

    public void SetPatternDashStyle(System.Drawing.Drawing2D.DashStyle style)
    {
        SetValue(PropertyId2.PatternDashStyle, style);
    }

    public bool IsVisible()
    {
        // Unset anywhere in the chain counts as visible.
        object value = GetValue(PropertyId2.Visible);
        if (value == null)
        {
            return true;
        }

        return (bool)value;
    }

    public void SetVisible(bool visible)
    {
        SetValue(PropertyId2.Visible, visible);
    }

    public System.Drawing.Drawing2D.LineCap TailCap()
    {
        return (System.Drawing.Drawing2D.LineCap)GetValue(PropertyId2.TailCap);
    }

    public void SetTailCap(System.Drawing.Drawing2D.LineCap cap)
    {
        SetValue(PropertyId2.TailCap, cap);
    }

    public System.Drawing.Drawing2D.DashCap TailDashCap()
    {
        return (System.Drawing.Drawing2D.DashCap)GetValue(PropertyId2.TailDashCap);
    }

    public void SetTailDashCap(System.Drawing.Drawing2D.DashCap cap)
    {
        SetValue(PropertyId2.TailDashCap, cap);
    }

    public void BeginRecording()
    {
        // Marks recording on this style, then closes the first sub-path of the last recorded
        // PathElement; an empty builder or an empty last element leaves everything unchanged.
        SetValue(PropertyId2.Recording, true);
        if (this.pathBuilder.Count == 0)
        {
            return;
        }

        PathElement last = this.pathBuilder[this.pathBuilder.Count - 1] as PathElement;
        if (last != null && last.GetCount() != 0)
        {
            // The first child of the element is expected to be a PathBuilder7; the as-cast gives
            // null for anything else.
            PathBuilder7 first = last[0] as PathBuilder7;
            first.SetClosed(true);
        }
    }

    public int ClipMode()
    {
        if (HasValue(PropertyId2.ClipMode))
        {
            return (int)GetValue(PropertyId2.ClipMode);
        }

        return 1;
    }

    public void SetClipMode(int mode)
    {
        SetValue(PropertyId2.ClipMode, mode);
    }

    public ColorValue6 ShadowColor()
    {
        PropertyValue value;
        if (TryGetProperty(PropertyKey3.ShadowColor, out value) && value == PropertyValue.Mapped)
        {
            // Shadow colour, offset, blur and font name all derive from FontSize when their keys
            // are mapped.
            return ValueConverter5.ToShadowColor(FontSize());
        }

        return GetStore().GetTextColor();
    }

    public int ShadowOffset()
    {
        PropertyValue value;
        if (TryGetProperty(PropertyKey3.ShadowOffset, out value) && value == PropertyValue.Mapped)
        {
            return ValueConverter5.ToShadowOffset(FontSize());
        }

        if (HasValue(PropertyId2.ShadowOffset))
        {
            return (int)GetValue(PropertyId2.ShadowOffset);
        }

        return 1;
    }

    public void SetShadowOffset(int offset)
    {
        // Zero and negative offsets are replaced, so -3 and 0 both store 10.
        if (offset <= 0)
        {
            offset = 10;
        }

        SetValue(PropertyId2.ShadowOffset, offset);
    }

    public float ShadowBlur()
    {
        PropertyValue value;
        if (TryGetProperty(PropertyKey3.ShadowBlur, out value) && value == PropertyValue.Mapped)
        {
            return ValueConverter5.ToShadowBlur(FontSize());
        }

        if (HasValue(PropertyId2.ShadowBlur))
        {
            return (float)GetValue(PropertyId2.ShadowBlur);
        }

        return 1f;
    }

    public void SetShadowBlur(float blur)
    {
        SetValue(PropertyId2.ShadowBlur, blur);
    }

    public TransformBase Transform()
    {
        if (HasValue(PropertyId2.Transform))
        {
            return (TransformBase)GetValue(PropertyId2.Transform);
        }

        return null;
    }

    public void SetTransform(TransformBase transform)
    {
        SetValue(PropertyId2.Transform, transform);
    }

    private string GetFontName()
    {
        PropertyValue value;
        // A mapped key derives the name from FontSize; otherwise the family at FontIndex is taken
        // when the list exists and the index lies in range.
        if (TryGetProperty(PropertyKey3.FontName, out value) && value == PropertyValue.Mapped)
        {
            return ValueConverter5.ToFontName(FontSize());
        }

        if (FontFamilies() != null && FontIndex() >= 0 && FontIndex() < FontFamilies().Length)
        {
            return FontFamilies()[FontIndex()];
        }

        // Fallback name from the string table when there is no usable family entry.
        return StringTable5.Lookup(-844735122);
    }

    public string[] FontFamilies()
    {
        return (string[])GetValue(PropertyId2.FontFamilies);
    }

    public void SetFontFamilies(string[] families)
    {
        SetValue(PropertyId2.FontFamilies, families);
    }

    public int FontIndex()
    {
        if (HasValue(PropertyId2.FontIndex))
        {
            return (int)GetValue(PropertyId2.FontIndex);
        }

        return 0;
    }

    /// <summary>
    /// Clamps the index into the family list. With three families, -1 becomes 0 and 7 becomes 2.
    /// Without a family list the index is stored unclamped, and an empty list stores -1.
    /// </summary>
    public void SetFontIndex(int index)
    {
        if (index < 0)
        {
            index = 0;
        }

        if (FontFamilies() != null && index >= FontFamilies().Length)
        {
            index = FontFamilies().Length - 1;
        }

        SetValue(PropertyId2.FontIndex, index);
    }

    public Direction2 Alignment()
    {
        if (HasValue(PropertyId2.Alignment))
        {
            return (Direction2)GetValue(PropertyId2.Alignment);
        }

        return Direction2.RIGHT;
    }

    public void SetAlignment(Direction2 alignment)
    {
        SetValue(PropertyId2.Alignment, alignment);
    }

    public TextAlignment2 TextDirection()
    {
        if (HasValue(PropertyId2.TextDirection))
        {
            return (TextAlignment2)GetValue(PropertyId2.TextDirection);
        }

        return TextAlignment2.NormalHorizontal;
    }

    public void SetTextDirection(TextAlignment2 direction)
    {
        SetValue(PropertyId2.TextDirection, direction);
    }

    public TextVerticalAlignment VerticalAlignment()
    {
        if (HasValue(PropertyId2.VerticalAlignment))
        {
            return (TextVerticalAlignment)GetValue(PropertyId2.VerticalAlignment);
        }

        return TextVerticalAlignment.NormalVertical;
    }

    public void SetVerticalAlignment(TextVerticalAlignment alignment)
    {
        SetValue(PropertyId2.VerticalAlignment, alignment);
    }

    public float Spacing()
    {
        if (HasValue(PropertyId2.Spacing))
        {
            return (float)GetValue(PropertyId2.Spacing);
        }

        return 0f;
    }

    public void SetSpacing(float spacing)
    {
        SetValue(PropertyId2.Spacing, spacing);
    }

    public float Leading()
    {
        if (HasValue(PropertyId2.Leading))
        {
            return (float)GetValue(PropertyId2.Leading);
        }

        return 0f;
    }

    public void SetLeading(float leading)
    {
        SetValue(PropertyId2.Leading, leading);
    }

    public int FontSize()
    {
        if (HasValue(PropertyId2.FontSize))
        {
            return (int)GetValue(PropertyId2.FontSize);
        }

        return 1;
    }

    public void SetFontSize(int size)
    {
        SetValue(PropertyId2.FontSize, size);
    }

    public FillPattern FillKind()
    {
        PropertyValue value;
        // A mapped key derives the fill kind from HatchIndex; otherwise the stored kind applies,
        // defaulting to HOLLOW.
        if (TryGetProperty(PropertyKey3.FillKind, out value) && value == PropertyValue.Mapped)
        {
            return ValueConverter5.ToFillKind(HatchIndex());
        }

        if (HasValue(PropertyId2.FillKind))
        {
            return (FillPattern)GetValue(PropertyId2.FillKind);
        }

        return FillPattern.HOLLOW;
    }

    public void SetFillKind(FillPattern kind)
    {
        SetValue(PropertyId2.FillKind, kind);
    }

    public ColorValue6 FillBrush()
    {
        PropertyValue value;
        // Mirrors Brush: no entry gives the store's fill colour, a mapped entry derives from
        // HatchIndex, and an unmapped entry reads the palette at the store's fill colour index.
        if (!TryGetProperty(PropertyKey3.FillBrush, out value))
        {
            return GetStore().GetFillColor();
        }

        if (value == PropertyValue.Mapped)
        {
            return ValueConverter5.ToFillBrush(HatchIndex());
        }

        return ColorPalette4.GetColor(GetStore().GetFillColorIndex());
    }

    public System.Drawing.Drawing2D.HatchStyle HatchStyle()
    {
        PropertyValue value;
        // Keyed on the FillBrush mapping, so mapping the fill brush also derives the hatch style
        // from HatchIndex.
        if (TryGetProperty(PropertyKey3.FillBrush, out value) && value == PropertyValue.Mapped)
        {
            return ValueConverter5.ToHatchStyle(HatchIndex());
        }

        if (HasValue(PropertyId2.HatchStyle))
        {
            return (System.Drawing.Drawing2D.HatchStyle)GetValue(PropertyId2.HatchStyle);
        }

        return System.Drawing.Drawing2D.HatchStyle.Horizontal;
    }

    public void SetHatchStyle(System.Drawing.Drawing2D.HatchStyle style)
    {
        SetValue(PropertyId2.HatchStyle, style);
    }

    public int HatchIndex()
    {
        if (HasValue(PropertyId2.HatchIndex))
        {
            return (int)GetValue(PropertyId2.HatchIndex);
        }

        return 1;
    }

    public void SetHatchIndex(int index)
    {
        SetValue(PropertyId2.HatchIndex, index);
    }

    public ColorValue6 PatternBrush()
    {
        PropertyValue value;
        // Pattern brush, marker and scale derive from Weight when their keys are mapped.
        if (TryGetProperty(PropertyKey3.PatternBrush, out value) && value == PropertyValue.Mapped)
        {
            return ValueConverter5.ToPatternBrush(Weight());
        }

        return GetStore().GetPatternColor();
    }

    public MarkerShape2 Marker()
    {
        PropertyValue value;
        if (TryGetProperty(PropertyKey3.Marker, out value) && value == PropertyValue.Mapped)
        {
            return ValueConverter5.ToMarker(Weight());
        }

        if (HasValue(PropertyId2.Marker))
        {
            return (MarkerShape2)GetValue(PropertyId2.Marker);
        }

        return MarkerShape2.DOT;
    }

    public void SetMarker(MarkerShape2 marker)
    {
        SetValue(PropertyId2.Marker, marker);
    }

    public double Scale()
    {
        PropertyValue value;
        // An unmapped entry scales Weight by five, so weight 3 gives 15; with no entry the stored
        // scale or 5 is used.
        if (TryGetProperty(PropertyKey3.Scale, out value))
        {
            if (value == PropertyValue.Mapped)
            {
                return ValueConverter5.ToScale(Weight());
            }

            return Weight() * 5;
        }

        if (HasValue(PropertyId2.Scale))
        {
            return (double)GetValue(PropertyId2.Scale);
        }

        return 5d;
    }

    public void SetScale(double scale)
    {
        SetValue(PropertyId2.Scale, scale);
    }

    public int Weight()
    {
        if (HasValue(PropertyId2.Weight))
        {
            return (int)GetValue(PropertyId2.Weight);
        }

        return 1;
    }

    public void SetWeight(int weight)
    {
        SetValue(PropertyId2.Weight, weight);
    }

    public void LoadResource(string name)
    {
        // Delegates to the host; no state on this style changes.
        SystemHost.LoadFont(name);
    }

    public void ReleaseShared()
    {
        // Disposes the current stack top, which may be a style nested under this one; the stack
        // must hold at least one style, as Current returns null when it is empty.
        Current().Dispose();
    }

    public JzeItemCollection Resources()
    {
        // Resources are shared through the root, so every nested style returns the same
        // collection.
        if (IsRoot())
        {
            return this.resources;
        }

        return GetParent().Resources();
    }

    public void SetZOrder(int order)
    {
        SetValue(PropertyId2.ZOrder, order);
    }

    public void FlushCache()
    {
        SystemHost.Flush();
    }

    public void Close()
    {
        // Same effect as ReleaseShared: the top of the shared stack is disposed, not necessarily
        // this style.
        Current().Dispose();
    }

    public BrushBase3 CreateFill()
    {
        BrushBase3 brush = null;
        // HATCH uses the outline Brush as hatch foreground, while PATTERN uses FillBrush; HOLLOW
        // and any kind not listed leave the result null.
        if (FillPattern.HATCH == FillKind())
        {
            brush = new HatchBrush3(HatchStyle(), Brush(), ColorValue6.Transparent);
        }
        else if (FillPattern.SOLID == FillKind())
        {
            brush = new ContextBinding(FillBrush() != null ? FillBrush() : ColorValue6.Black);
        }
        else if (FillKind() == FillPattern.DEFAULT)
        {
            brush = new ContextBinding(FillBrush() != null ? FillBrush() : ColorValue6.Black);
        }
        else if (FillPattern.PATTERN == FillKind())
        {
            brush = new HatchBrush3(HatchStyle(), FillBrush() != null ? FillBrush() : ColorValue6.Black, ColorValue6.Transparent);
        }
        else if (FillPattern.EMPTY == FillKind())
        {
            brush = new ContextBinding(ColorValue6.Transparent);
        }

        return brush;
    }

    public PenSettings CreateStroke()
    {
        PenSettings pen = null;
        // The pen is built from FillColor with MiterLimit as the second argument; a null colour
        // yields a null pen.
        if (FillColor() != null)
        {
            pen = new PenSettings(FillColor(), MiterLimit());
            PropertyValue value;
            // A mapped dash key derives the style from ClipMode; otherwise a stored style applies
            // when set.
            if (TryGetProperty(PropertyKey3.PatternDashStyle, out value) && PropertyValue.Mapped == value)
            {
                pen.SetDashStyle(ValueConverter5.ToPatternDashStyle(ClipMode()));
            }
            else if (HasValue(PropertyId2.PatternDashStyle))
            {
                // Non-negative values are standard dash styles; a negative value such as -2 is
                // used as a key into the palette for a custom dash pattern and is ignored when the
                // palette lacks it.
                if ((int)PatternDashStyle() >= 0)
                {
                    pen.SetDashStyle(PatternDashStyle());
                }
                else
                {
                    int index = (int)PatternDashStyle();
                    if (GetPalette().Contains(index))
                    {
                        pen.SetDashPattern(GetPalette()[index]);
                    }
                }
            }

            if (HasValue(PropertyId2.TailCap))
            {
                // The tail cap is applied to both ends of the line.
                pen.SetStartCap(TailCap());
                pen.SetEndCap(TailCap());
            }

            if (HasValue(PropertyId2.TailDashCap))
            {
                pen.SetDashCap(TailDashCap());
            }

            if (HasValue(PropertyId2.PatternLineJoin))
            {
                pen.SetLineJoin((System.Drawing.Drawing2D.LineJoin)GetValue(PropertyId2.PatternLineJoin));
            }
        }

        return pen;
    }

    public PenSettings CreateOutline()
    {
        PenSettings pen = null;
        // Outline counterpart of CreateStroke: colour from Brush, width from StrokeWidth, mapped
        // dash from CompoundCount and StartCap on both ends.
        if (Brush() != null)
        {
            pen = new PenSettings(Brush(), StrokeWidth());
            PropertyValue value;
            if (TryGetProperty(PropertyKey3.StrokeDashStyle, out value) && PropertyValue.Mapped == value)
            {
                pen.SetDashStyle(ValueConverter5.ToStrokeDashStyle(CompoundCount()));
            }
            else if (HasValue(PropertyId2.StrokeDashStyle))
            {
                if ((int)StrokeDashStyle() >= 0)
                {
                    pen.SetDashStyle(StrokeDashStyle());
                }
                else
                {
                    int index = (int)StrokeDashStyle();
                    if (GetPalette().Contains(index))
                    {
                        pen.SetDashPattern(GetPalette()[index]);
                    }
                }
            }

            if (HasValue(PropertyId2.StartCap))
            {
                pen.SetStartCap(StartCap());
                pen.SetEndCap(StartCap());
            }

            if (HasValue(PropertyId2.StartDashCap))
            {
                pen.SetDashCap(StartDashCap());
            }

            if (HasValue(PropertyId2.LineJoin))
            {
                pen.SetLineJoin(LineJoin());
            }
        }

        return pen;
    }

    public StyledFont CreateFont()
    {
        FontNameResolver resolver = new FontNameResolver();
        // The resolved font name is paired with ShadowOffset as the second argument.
        return resolver.CreateFont(GetFontName(), ShadowOffset());
    }

    private System.Collections.Generic.Dictionary<PropertyKey3, PropertyValue> GetProperties()
    {
        // Style-level maps, store, palette and path flag are read from the root, so setting them
        // through a nested style changes them for the whole chain.
        if (IsRoot())
        {
            return this.properties;
        }

        return GetParent().GetProperties();
    }

    public ThemeSet GetStore()
    {
        if (IsRoot())
        {
            return this.store;
        }

        return GetParent().GetStore();
    }

    public ItemRegistry2 GetPalette()
    {
        if (IsRoot())
        {
            return this.palette;
        }

        return GetParent().GetPalette();
    }

    public bool IsSupported()
    {
        if (IsRoot())
        {
            return this.isInPath;
        }

        return GetParent().IsSupported();
    }

    public ResizableBox[] CopyDrawItems()
    {
        // Copies into a new array, so callers can change the array without touching the list.
        ResizableBox[] items = new ResizableBox[this.drawItems.Count];
        this.drawItems.CopyTo(items);
        return items;
    }

    public bool GetIsDirty()
    {
        return this.isDirty;
    }

    public void SetDirty(bool dirty)
    {
        this.isDirty = dirty;
    }

    public System.Drawing.RectangleF GetBounds()
    {
        return this.bounds;
    }

    public void StartPath()
    {
        // Replaces any previous builder, dropping elements recorded but not yet ended.
        this.isInPath = true;
        this.pathBuilder = new PathBuilder2();
    }

    public void EndPath()
    {
        // OnPathEnded runs while the path flag is still set, so overrides still see the path as
        // open.
        OnPathEnded();
        this.isInPath = false;
    }

    protected virtual void OnPathEnded()
    {
        GroupElement2 group = BuildDrawable();
        // Each EndPath appends exactly one box built from the current builder.
        this.drawItems.Add(CreateBox(group));
    }

    protected virtual GroupElement2 CreateDrawable()
    {
        return new GroupElement2();
    }

    protected GroupElement2 BuildDrawable()
    {
        GroupElement2 group = CreateDrawable();
        // The builder is completed before its elements are read, and the background rectangle is
        // added ahead of them in the group's child order.
        this.pathBuilder.Complete();
        if (this.clipBrush != null)
        {
            System.Drawing.SizeF size;
            System.Drawing.PointF location;
            if (RootSource().GetHasData())
            {
                // The background covers both the document and the recorded bounds: document bounds
                // (10,20,100,50) and recorded bounds (5,30,80,60) give size 100x60 at location
                // (5,20).
                size = new System.Drawing.SizeF(
                    System.Math.Max(ContentSize().Width, GetBounds().Width),
                    System.Math.Max(ContentSize().Height, GetBounds().Height));
                location = new System.Drawing.PointF(
                    System.Math.Min(RootSource().GetBounds().X, GetBounds().X),
                    System.Math.Min(RootSource().GetBounds().Y, GetBounds().Y));
            }
            else
            {
                size = GetBounds().Size;
                location = GetBounds().Location;
            }

            PathElement background = PathElement.FromRectangle(new System.Drawing.RectangleF(location, size));
            background.SetFill(new ContextBinding(this.clipBrush));
            group.AddChild(background);
            BoundingBoxTracker tracker = new BoundingBoxTracker();
            background.Accept((ElementVisitor)tracker);
            System.Drawing.RectangleF box = tracker.GetBounds();
            // A box with any NaN component is skipped, so the bounds never become NaN.
            if (!float.IsNaN(box.X) && !float.IsNaN(box.Y) && !float.IsNaN(box.Width) && !float.IsNaN(box.Height))
            {
                // RectangleF.IsEmpty is true whenever width or height is zero or less, so a
                // degenerate first box such as a horizontal line is replaced rather than merged by
                // the next one.
                this.bounds = this.bounds.IsEmpty ? box : System.Drawing.RectangleF.Union(this.bounds, box);
            }
        }

        group.AddChildren(this.pathBuilder.GetElements());
        return group;
    }

    private ResizableBox CreateBox(GroupElement2 group)
    {
        bool increasesX = true;
        bool increasesY = true;
        // Without document data both axes count as increasing, so the matrix below flips only the
        // Y axis.
        if (RootSource().GetHasData())
        {
            increasesX = RootSource().GetIncreasesX();
            increasesY = RootSource().GetIncreasesY();
        }

        // X is mirrored when X does not increase; Y is mirrored when it does increase, turning an
        // upward Y axis into downward screen coordinates.
        group.SetMatrix(new TransformMatrix2(increasesX ? 1f : -1f, 0f, 0f, increasesY ? -1f : 1f, 0f, 0f));
        System.Drawing.SizeF size;
        if (RootSource().GetHasData())
        {
            size = new System.Drawing.SizeF(
                System.Math.Max(ContentSize().Width, GetBounds().Width),
                System.Math.Max(ContentSize().Height, GetBounds().Height));
        }
        else
        {
            size = GetBounds().Size;
        }

        System.Drawing.SizeF original = size;
        if (!IsSizeFixed())
        {
            // Offsets shift the content by the flipped extent and by the bounds origin: with both
            // axes increasing, size 200x100 and bounds origin (10,5), offsetX is -10 and offsetY
            // is -100 + 5 = -95.
            float offsetY = 0f;
            float offsetX = 0f;
            if (increasesY)
            {
                offsetY = -size.Height;
            }

            if (!increasesX)
            {
                offsetX = -size.Width;
            }

            if (GetBounds().X != 0f)
            {
                if (increasesX)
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
                if (increasesY)
                {
                    offsetY += GetBounds().Y;
                }
                else
                {
                    offsetY += -1f * GetBounds().Y;
                }
            }

            group.GetMatrix().Translate(offsetX, offsetY, System.Drawing.Drawing2D.MatrixOrder.Prepend);
        }
        else
        {
            // Fits the content into the fixed extent while keeping its aspect ratio: content
            // 200x100 into 100x100 gives ratios 0.5 and 1, so the width limits and the size
            // becomes 100x50.
            float ratioX = GetFixedExtent().Width / size.Width;
            float ratioY = GetFixedExtent().Height / size.Height;
            // Only differences below double.Epsilon count as equal, so in practice the ratios must
            // match exactly to take the fixed extent as is.
            if (System.Math.Abs(ratioX - ratioY) < double.Epsilon)
            {
                size = new System.Drawing.SizeF(GetFixedExtent().Width, GetFixedExtent().Height);
            }
            else if (ratioX > ratioY)
            {
                size = new System.Drawing.SizeF(size.Width * ratioY, GetFixedExtent().Height);
            }
            else
            {
                size = new System.Drawing.SizeF(GetFixedExtent().Width, size.Height * ratioX);
            }

            // Scale factors compare the fitted size with the unfitted one; the 100x50 example
            // gives 0.5 on both axes.
            float scaleX = size.Width * 100f / original.Width / 100f;
            float scaleY = size.Height * 100f / original.Height / 100f;
            float offsetY = 0f;
            float offsetX = 0f;
            if (increasesY)
            {
                offsetY = -size.Height;
            }

            if (!increasesX)
            {
                offsetX = -size.Width;
            }

            // Offsets use the same rules as the unfixed branch, with the bounds origin multiplied
            // by the scale factors to match the fitted size.
            if (GetBounds().X != 0f)
            {
                if (increasesX)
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
                if (increasesY)
                {
                    offsetY += GetBounds().Y * scaleY;
                }
                else
                {
                    offsetY += -1f * GetBounds().Y * scaleY;
                }
            }

            group.GetMatrix().Translate(offsetX, offsetY, System.Drawing.Drawing2D.MatrixOrder.Prepend);
            group.GetMatrix().Scale(scaleX, scaleY, System.Drawing.Drawing2D.MatrixOrder.Prepend);
        }

        // The box takes the fitted size, or the content size when unfixed, and owns the
        // transformed group as its only child.
        ResizableBox box = new ResizableBox(size.Width, size.Height);
        box.AddChild(group);
        return box;
    }

    public void ApplyPaint(PathElement element)
    {
        // DEFAULT sets only the stroke and leaves the element's fill untouched; when hidden, the
        // outline uses FillBrush or black.
        if (FillKind() == FillPattern.DEFAULT)
        {
            if (IsVisible())
            {
                element.SetStroke(CreateStroke());
                return;
            }

            element.SetStroke(new PenSettings(FillBrush() != null ? FillBrush() : ColorValue6.Black));
            return;
        }

        // Every other kind replaces both fill and stroke, so HOLLOW and unlisted kinds clear both
        // to null.
        BrushBase3 brush = null;
        PenSettings pen = null;
        if (FillPattern.HATCH == FillKind())
        {
            brush = new HatchBrush3(HatchStyle(), FillBrush() != null ? FillBrush() : ColorValue6.Black, ColorValue6.Transparent);
            if (IsVisible())
            {
                pen = CreateStroke();
            }
        }
        else if (FillPattern.SOLID == FillKind())
        {
            brush = new ContextBinding(FillBrush() != null ? FillBrush() : ColorValue6.Black);
            // Unlike HATCH and EMPTY, SOLID draws an outline only when visibility was set
            // explicitly somewhere in the chain, not through the unset-means-visible default.
            if (HasValue(PropertyId2.Visible) && IsVisible())
            {
                pen = CreateStroke();
            }
        }
        else if (FillPattern.PATTERN == FillKind())
        {
            brush = new HatchBrush3(HatchStyle(), FillBrush() != null ? FillBrush() : ColorValue6.Black, ColorValue6.Transparent);
        }
        else if (FillPattern.EMPTY == FillKind())
        {
            if (IsVisible())
            {
                pen = CreateStroke();
            }
        }

        element.SetFill(brush);
        element.SetStroke(pen);
    }

    public virtual void Record(Element4 element)
    {
        // Throws unless the root has an open path; the element then goes into this style's own
        // builder, so StartPath must also have run here.
        if (!IsSupported())
        {
            throw new System.NotSupportedException(string.Empty);
        }

        if (this.clip != null)
        {
            PathElement path = element as PathElement;
            if (path != null)
            {
                path.SetClip(this.clip);
            }
        }

        // Each recorded element widens this style's bounds with its tracked box, which later sizes
        // the drawable in EndPath.
        this.pathBuilder.Add(element);
        BoundingBoxTracker tracker = new BoundingBoxTracker();
        element.Accept((ElementVisitor)tracker);
        System.Drawing.RectangleF box = tracker.GetBounds();
        if (!float.IsNaN(box.X) && !float.IsNaN(box.Y) && !float.IsNaN(box.Width) && !float.IsNaN(box.Height))
        {
            this.bounds = this.bounds.IsEmpty ? box : System.Drawing.RectangleF.Union(this.bounds, box);
        }
    }

    public ItemArranger DrawText(string text, System.Drawing.PointF position, bool isComplete)
    {
        return DrawText(text, position, System.Drawing.SizeF.Empty, isComplete);
    }

    public ItemArranger DrawText(string text, System.Drawing.PointF position, System.Drawing.SizeF size, bool isComplete)
    {
        ItemArranger arranger = new ItemArranger(size);
        arranger.SetAlignment(Alignment());
        arranger.SetHorizontalAnchor(TextDirection());
        arranger.SetVerticalAnchor(VerticalAlignment());
        arranger.SetHorizontalSpacing(Spacing());
        arranger.SetVerticalSpacing(Leading());
        // With document data the arranger gets the same axis flip as CreateBox and is moved to the
        // position with signs matching it: with both axes increasing, (10,20) becomes a
        // translation of (10,-20).
        if (RootSource().GetHasData())
        {
            bool increasesX = RootSource().GetIncreasesX();
            bool increasesY = RootSource().GetIncreasesY();
            arranger.SetMatrix(new TransformMatrix2(increasesX ? 1f : -1f, 0f, 0f, increasesY ? -1f : 1f, 0f, 0f));
            arranger.GetMatrix().Translate(increasesX ? position.X : -position.X, increasesY ? -position.Y : position.Y);
        }

        arranger.AddItem(text, CreateFont(), ShadowColor(), ShadowBlur());
        // Text is recorded like any element, so an open path is required and its box widens the
        // bounds.
        Record(arranger);
        if (!isComplete)
        {
            // An unfinished run stays as the target for UpdateText; a completed one leaves any
            // earlier open run in place.
            this.currentText = arranger;
        }

        return arranger;
    }

    public void UpdateText(string text, bool isComplete)
    {
        // Requires an earlier DrawText with isComplete false; the font and shadow settings are
        // read at call time, so changes made in between apply to the appended text.
        this.currentText.AddItem(text, CreateFont(), ShadowColor(), ShadowBlur());
        if (isComplete)
        {
            this.currentText = null;
        }
    }

    public void SetClip(System.Drawing.RectangleF rectangle)
    {
        // Affects only elements recorded after this call.
        this.clip = PathElement.FromRectangle(rectangle);
    }

    public void SetClipBrush(ColorValue6 color)
    {
        this.clipBrush = color;
    }

    public void SetProperty(PropertyKey3 key, PropertyValue value)
    {
        // Insert or overwrite on the root's map, so the mapping is shared by the whole chain.
        if (GetProperties().ContainsKey(key))
        {
            GetProperties()[key] = value;
            return;
        }

        GetProperties().Add(key, value);
    }

    public bool HasProperty(PropertyKey3 key)
    {
        return GetProperties().ContainsKey(key);
    }

    public bool TryGetProperty(PropertyKey3 key, out PropertyValue value)
    {
        bool found = GetProperties().TryGetValue(key, out value);
        if (!found)
        {
            // Missing keys report None, which callers compare against Mapped and never treat as
            // mapped.
            value = PropertyValue.None;
        }

        return found;
    }

    public void Dispose()
    {
        ReleaseResources(true);
    }

    protected virtual void ReleaseResources(bool disposing)
    {
        // Pops until this style comes off, discarding any styles opened after it; when this style
        // is not on the stack, the whole stack is emptied.
        while (GetStack().Count != 0)
        {
            ShapeStyle2 top = GetStack().Pop();
            if (top == this)
            {
                break;
            }
        }

        if (GetStack().Count == 0)
        {
            // Once the stack is empty its registry entry is removed; the next GetStack call
            // creates a fresh one.
            Registry7<string, System.Collections.Generic.Stack<ShapeStyle2>>.GetInstance().Remove(StringTable5.Lookup(-844735222));
        }
    }
}
