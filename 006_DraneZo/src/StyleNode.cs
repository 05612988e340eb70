/*
 * Builds a chain of drawing-parameter scopes. Each constructor pushes the new node onto one
 * process-wide stack held in a LookupCache, and a node's parent is the node that was on top when
 * it was built. Plain properties are read by walking up the parent chain until some node holds the
 * key. The frame, theme colors, property-state map, pattern registry and shared state are read
 * from the root. Styled getters first check that state map, where a Bundled entry derives the
 * value from DrawingDefaults using an index property. Drawables are collected between
 * BeginRecording and EndRecording, rendered into fragments, and Dispose pops the stack down
 * through the node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

/// <summary> 
/// 作図の際にパラメータを受け渡す機能を担う作図基本データの定義を含むクラスです。 
/// </summary> 
internal partial class StyleNode : IDisposable
{
    /// <summary>
    /// Null marks a root. Every root-only accessor recurses through this reference, so a lookup
    /// costs one call per level of nesting.
    /// </summary>
    private readonly StyleNode parent;

    /// <summary>
    /// Created by BeginRecording and null before that. BeginGroup, AddDrawable and Render all
    /// dereference it, so recording must have begun on this node first.
    /// </summary>
    private ItemCollection3 drawables;

    private bool dirty;

    private ThemeColors resources;

    /// <summary>
    /// Starts as an empty rectangle. The first valid drawable box replaces it rather than being
    /// unioned with it, so the origin (0,0) is not pulled into the result.
    /// </summary>
    private System.Drawing.RectangleF bounds;

    /// <summary>
    /// Set only by the constructor that takes a page size; IsFixedSize and GetFixedSize just report
    /// it together with fixedSizeValue.
    /// </summary>
    private bool fixedSize;

    private SizeF fixedSizeValue;

    /// <summary>
    /// Read only on the root through GetFrame. A child node never uses its own copy.
    /// </summary>
    private GeometryReader frame;

    /// <summary>
    /// EndRecording adds one SizedItem here per recording; GetFragments hands out a copy.
    /// </summary>
    private List<SizedItem> fragments;

    /// <summary>
    /// Root-only map from EntryKey to a mode. When a key's mode is Bundled, the matching getter
    /// takes its value from DrawingDefaults, keyed by an index property, instead of from the stored
    /// property.
    /// </summary>
    private Dictionary<EntryKey, EntryValue> propertyStates;

    /// <summary>
    /// Set by SetClipBounds. It is attached to each GraphicsPath2 added after that call; drawables
    /// added earlier are left unclipped.
    /// </summary>
    private GraphicsPath2 clipPath;

    /// <summary>
    /// Root-only registry of custom dash patterns, looked up by negative DashStyle or DashPattern
    /// values in CreateStroke and CreateBorderStroke.
    /// </summary>
    private PageRegistry patterns;

    private bool recording;

    /// <summary>
    /// Background colour. When it is non-null, Render puts a filled rectangle before all drawables.
    /// </summary>
    private ColorValue9 fillColor;

    /// <summary>
    /// DrawText appends runs to this layout; passing true as its flag clears the reference
    /// afterwards.
    /// </summary>
    private TextLineLayout textLayout;

    /// <summary>
    /// Holds only this node's own values. Keys missing here fall through to the parent in
    /// GetProperty and HasProperty.
    /// </summary>
    private readonly ItemRegistry2<object> properties = new ItemRegistry2<object>();

    private SharedState2 sharedState = new SharedState2();

    /// <summary>
    /// The push makes this node CurrentNode, which in turn makes it the parent of the next node
    /// constructed. ReleaseResources undoes the push.
    /// </summary>
    protected StyleNode(StyleNode parent)
    {
        this.parent = parent;
        GetStack().Push(this);
    }

    /// <summary>
    /// The parent is whatever node is current. Only when the stack is empty does this become a root
    /// whose frame, resources and maps the whole chain uses. The setters below write into this
    /// node's own properties, so MarkerShape starts as ASTERISK here instead of the getter's DOT
    /// default.
    /// </summary>
    public StyleNode(GeometryReader graph) : this(CurrentNode())
    {
        this.frame = graph;
        this.resources = new ThemeColors();
        this.fragments = new List<SizedItem>();
        SetStrokeWidth(1.0f);
        SetOpacity(1.0f);
        this.propertyStates = new Dictionary<EntryKey, EntryValue>();
        this.patterns = new PageRegistry();
        SetMarkerShape(MarkerShape.ASTERISK);
    }

    public StyleNode(GeometryReader graph, SizeF pageS) : this(graph)
    {
        // The fixed-size flag and value are only recorded here. The frame and all defaults come
        // from the chained constructor.
        this.fixedSize = true;
        this.fixedSizeValue = pageS;
    }

    private static Stack<StyleNode> GetStack()
    {
        // Every StyleNode in the process shares this one stack under one fixed key. It is created
        // lazily here and removed by ReleaseResources when it empties, after which the next call
        // builds a fresh one.
        LookupCache<string, Stack<StyleNode>> stackStock = LookupCache<string, Stack<StyleNode>>.GetInstance();
        if (!stackStock.Contains(StringDecoder2.GetString(1580727339)))
        {
            stackStock.Store(StringDecoder2.GetString(1580727339), new Stack<StyleNode>());
        }

        return stackStock.Lookup(StringDecoder2.GetString(1580727339));
    }

    /// <returns>スタックが一つも登録されていない場合は null</returns>
    public static StyleNode CurrentNode()
    {
        Stack<StyleNode> stack = GetStack();
        // An empty stack means no scope is open, and a node constructed now becomes a root.
        if (stack.Count == 0)
        {
            return null;
        }

        return stack.Peek();
    }

    public GeometryReader GetFrame()
    {
        // Only the root stores the frame, so each call recurses up the chain.
        if (IsRoot())
        {
            return frame;
        }

        return GetParent().GetFrame();
    }

    public SizeF GetFrameSize()
    {
        // Prefers the frame's extent when the frame has points; otherwise it uses the area the
        // drawables of this node have covered so far.
        if (GetFrame().GetHasPoints())
        {
            return GetFrame().GetBounds().Size;
        }

        return GetBounds().Size;
    }

    public bool IsFixedSize()
    {
        return this.fixedSize;
    }

    public SizeF GetFixedSize()
    {
        return this.fixedSizeValue;
    }

    protected StyleNode GetParent()
    {
        return this.parent;
    }

    private bool IsRoot()
    {
        return GetParent() == null;
    }

    public virtual object GetProperty(PropertyId2 a)
    {
        // The nearest node that holds the key wins. If no node in the chain has it, the result is
        // null, so getters that cast to an enum need HasProperty checked first, as CreateStroke
        // does.
        if (this.properties.Exists(a))
        {
            return this.properties.Get(a);
        }

        if (!IsRoot())
        {
            return GetParent().GetProperty(a);
        }

        return null;
    }

    public virtual void SetProperty(PropertyId2 a, object b)
    {
        // Writes only to this node, so a child overrides a value for its own lifetime without
        // changing its parent.
        this.properties.Set(a, b);
    }

    public virtual bool HasProperty(PropertyId2 a)
    {
        if (this.properties.Exists(a))
        {
            return true;
        }

        if (!IsRoot())
        {
            return GetParent().HasProperty(a);
        }

        return false;
    }

    /// <returns>未設定の場合は1</returns>
    public float GetStrokeWidth()
    {
        EntryValue l;
        // With any StrokeWidth state present, the float property is ignored. Bundled maps the
        // integer raw width through DefaultWidth, and any other mode returns the raw width itself,
        // which is 1 when unset.
        if (TryGetPropertyState(EntryKey.StrokeWidth, out l))
        {
            if (l == EntryValue.Bundled)
            {
                return DrawingDefaults.DefaultWidth(GetRawStrokeWidth());
            }

            return GetRawStrokeWidth();
        }

        // The cast unboxes, so the stored value must be a float, which is what SetStrokeWidth
        // stores.
        return this.HasProperty(PropertyId2.StrokeWidth) ? (float)this.GetProperty(PropertyId2.StrokeWidth) : 1;
    }

    public void SetStrokeWidth(float val)
    {
        this.SetProperty(PropertyId2.StrokeWidth, val);
    }

    public ColorValue9 GetStrokeColor()
    {
        EntryValue l;
        // Bundled derives the colour from the raw width; any other mode takes the palette colour
        // at the theme's primary index. With no state entry, the theme's primary brush is used,
        // and it may be null, which makes CreateBorderStroke return null.
        if (TryGetPropertyState(EntryKey.StrokeColor, out l))
        {
            if (l == EntryValue.Bundled)
            {
                return DrawingDefaults.DefaultUnit(GetRawStrokeWidth());
            }

            return PaletteColors.GetColor(GetResources().PrimaryIndex());
        }

        return GetResources().PrimaryBrush();
    }

    public DashStyle GetDashStyle()
    {
        // Throws if no node in the chain has set a DashStyle, because null cannot unbox to an
        // enum; CreateBorderStroke checks HasProperty before calling this.
        return (DashStyle)this.GetProperty(PropertyId2.DashStyle);
    }

    public void SetDashStyle(DashStyle val)
    {
        this.SetProperty(PropertyId2.DashStyle, val);
    }

    public LineCap GetStartCap()
    {
        return (LineCap)this.GetProperty(PropertyId2.StartCap);
    }

    public void SetStartCap(LineCap val)
    {
        this.SetProperty(PropertyId2.StartCap, val);
    }

    public DashCap GetDashCap()
    {
        return (DashCap)this.GetProperty(PropertyId2.DashCap);
    }

    public void SetDashCap(DashCap val)
    {
        this.SetProperty(PropertyId2.DashCap, val);
    }

    /// <returns>未設定の場合は1</returns>
    public int GetRawStrokeWidth()
    {
        return this.HasProperty(PropertyId2.RawStrokeWidth) ? (int)this.GetProperty(PropertyId2.RawStrokeWidth) : 1;
    }

    public void SetRawStrokeWidth(int val)
    {
        this.SetProperty(PropertyId2.RawStrokeWidth, val);
    }

    public LineJoin GetLineJoin()
    {
        return (LineJoin)this.GetProperty(PropertyId2.LineJoin);
    }

    public void SetLineJoin(LineJoin val)
    {
        this.SetProperty(PropertyId2.LineJoin, val);
    }

    /// <returns>未設定の場合は1</returns> 
    public float GetOpacity()
    {
        EntryValue a;
        // Unlike stroke width, a non-Bundled state falls through to the stored property here. The
        // result becomes the second argument of the pen built in CreateStroke.
        if (TryGetPropertyState(EntryKey.Opacity, out a))
        {
            if (a == EntryValue.Bundled)
            {
                return DrawingDefaults.DefaultPenWidth(GetPatternIndex());
            }
        }

        return this.HasProperty(PropertyId2.Opacity) ? (float)this.GetProperty(PropertyId2.Opacity) : 1;
    }

    public void SetOpacity(float val)
    {
        this.SetProperty(PropertyId2.Opacity, val);
    }

    public ColorValue9 GetShadowColor()
    {
        EntryValue a;
        // This colour is the pen colour for CreateStroke; a null here makes CreateStroke return
        // null.
        if (TryGetPropertyState(EntryKey.ShadowColor, out a))
        {
            if (a == EntryValue.Bundled)
            {
                return DrawingDefaults.DefaultAlignment(GetPatternIndex());
            }
        }

        return GetResources().SecondaryBrush();
    }

    public DashStyle GetDashPattern()
    {
        return (DashStyle)this.GetProperty(PropertyId2.DashPattern);
    }

    public void SetDashPattern(DashStyle val)
    {
        this.SetProperty(PropertyId2.DashPattern, val);
    }

    /// <returns>未設定ならtrue</returns>
    public bool IsVisible()
    {
        // An unset value counts as visible. The SOLID branch of ApplyFillTo also requires
        // HasProperty, so it outlines only when visibility was set explicitly.
        object val = this.GetProperty(PropertyId2.Visible);
        return val == null || (bool)val;
    }

    public void SetVisible(bool val)
    {
        this.SetProperty(PropertyId2.Visible, val);
    }

    public LineCap GetEndCap()
    {
        return (LineCap)this.GetProperty(PropertyId2.EndCap);
    }

    public void SetEndCap(LineCap val)
    {
        this.SetProperty(PropertyId2.EndCap, val);
    }

    public DashCap GetDashEnd()
    {
        return (DashCap)this.GetProperty(PropertyId2.DashEnd);
    }

    public void SetDashEnd(DashCap val)
    {
        this.SetProperty(PropertyId2.DashEnd, val);
    }

    public void BeginGroup()
    {
        // The Closed flag is stored on this node even when nothing has been drawn yet.
        this.SetProperty(PropertyId2.Closed, true);

        if (this.drawables.Count == 0)
        {
            return;
        }

        // Only the most recently added drawable is considered. When it is a GraphicsPath2 with
        // children, its first child is marked closed.
        GraphicsPath2 temp = this.drawables[this.drawables.Count - 1] as GraphicsPath2;

        if (temp != null)
        {
            if (temp.GetChildCount() != 0)
            {
                (temp[0] as ClosedPath).SetClosed(true);
            }
        }
    }

    /// <returns>未設定の場合は1</returns>
    public int GetPatternIndex()
    {
        return this.HasProperty(PropertyId2.PatternIndex) ? (int)this.GetProperty(PropertyId2.PatternIndex) : 1;
    }

    public void SetPatternIndex(int val)
    {
        this.SetProperty(PropertyId2.PatternIndex, val);
    }

    public ColorValue9 GetPatternColor()
    {
        EntryValue a;
        // DrawText uses this as the colour of each text run.
        if (TryGetPropertyState(EntryKey.PatternColor, out a))
        {
            if (a == EntryValue.Bundled)
            {
                return DrawingDefaults.DefaultScaleMode(GetResourceIndex());
            }
        }

        return GetResources().TertiaryBrush();
    }

    /// <returns>未設定の場合は1</returns>
    public int GetSampleCount()
    {
        EntryValue a;
        // Bundled derives the count from the resource index. The result is passed to the font
        // parser together with the font name in CreateFont.
        if (TryGetPropertyState(EntryKey.SampleCount, out a))
        {
            if (a == EntryValue.Bundled)
            {
                return DrawingDefaults.DifferenceFromSeventeen(GetResourceIndex());
            }
        }

        return this.HasProperty(PropertyId2.SampleCount) ? (int)this.GetProperty(PropertyId2.SampleCount) : 1;
    }

    public void SetSampleCount(int val)
    {
        // Zero or negative input is replaced, so SetSampleCount(-3) stores 10, while any positive
        // value is stored as given.
        if (val <= 0)
        {
            val = 10;
        }

        this.SetProperty(PropertyId2.SampleCount, val);
    }

    /// <returns>未設定の場合は1</returns>
    public float GetMiterLimit()
    {
        EntryValue a;
        // DrawText passes this value to each text run.
        if (TryGetPropertyState(EntryKey.MiterLimit, out a))
        {
            if (a == EntryValue.Bundled)
            {
                return DrawingDefaults.GetOpacityFactor(GetResourceIndex());
            }
        }

        return this.HasProperty(PropertyId2.MiterLimit) ? (float)this.GetProperty(PropertyId2.MiterLimit) : 1;
    }

    public void SetMiterLimit(float val)
    {
        this.SetProperty(PropertyId2.MiterLimit, val);
    }

    /// <returns>未設定の場合はnull</returns>
    public BoundingBox3 GetShadow()
    {
        return this.HasProperty(PropertyId2.Shadow) ? (BoundingBox3)this.GetProperty(PropertyId2.Shadow) : null;
    }

    public void SetShadow(BoundingBox3 val)
    {
        this.SetProperty(PropertyId2.Shadow, val);
    }

    private string GetFontName()
    {
        EntryValue a;
        // Without a Bundled state, the name is the family at FontIndex when a family list exists
        // somewhere in the chain. SetFontIndex clamps only against the list visible when it is
        // called.
        if (TryGetPropertyState(EntryKey.FontName, out a))
        {
            if (a == EntryValue.Bundled)
            {
                return DrawingDefaults.GetDisplayName(GetResourceIndex());
            }
        }

        string result;
        if (GetFontFamilies() != null)
        {
            result = GetFontFamilies()[GetFontIndex()];
        }
        else
        {
            // Fallback family name, used when no node supplies a family list.
            result = StringDecoder2.GetString(1580727311);
        }

        return result;
    }

    /// <returns>未設定の場合はnull</returns>
    public string[] GetFontFamilies()
    {
        return (string[])this.GetProperty(PropertyId2.FontFamilies);
    }

    public void SetFontFamilies(string[] val)
    {
        this.SetProperty(PropertyId2.FontFamilies, val);
    }

    /// <returns>未設定の場合は0</returns>
    public int GetFontIndex()
    {
        return this.HasProperty(PropertyId2.FontIndex) ? (int)this.GetProperty(PropertyId2.FontIndex) : 0;
    }

    public void SetFontIndex(int val)
    {
        // Clamps into range. For example, -4 becomes 0, and 7 with three families becomes 2.
        // Without a list, large values are kept, and an empty list turns any index into -1.
        if (val < 0)
        {
            val = 0;
        }

        if (GetFontFamilies() != null && val >= GetFontFamilies().Length)
        {
            val = GetFontFamilies().Length - 1;
        }

        this.SetProperty(PropertyId2.FontIndex, val);
    }

    /// <returns>未設定の場合はDirection5.RIGHT</returns>
    public Direction5 GetTextAlignment()
    {
        return this.HasProperty(PropertyId2.TextAlignment) ? (Direction5)this.GetProperty(PropertyId2.TextAlignment) : Direction5.RIGHT;
    }

    public void SetTextAlignment(Direction5 val)
    {
        this.SetProperty(PropertyId2.TextAlignment, val);
    }

    /// <returns>未設定の場合はTextAlignment5.NormalHorizontal</returns>
    public TextAlignment5 GetHorizontalFlip()
    {
        return this.HasProperty(PropertyId2.HorizontalFlip) ? (TextAlignment5)this.GetProperty(PropertyId2.HorizontalFlip) : TextAlignment5.NormalHorizontal;
    }

    public void SetHorizontalFlip(TextAlignment5 val)
    {
        this.SetProperty(PropertyId2.HorizontalFlip, val);
    }

    /// <returns>未設定の場合はVerticalAlignment2.NormalVertical</returns>
    public VerticalAlignment2 GetVerticalFlip()
    {
        return this.HasProperty(PropertyId2.VerticalFlip) ? (VerticalAlignment2)this.GetProperty(PropertyId2.VerticalFlip) : VerticalAlignment2.NormalVertical;
    }

    public void SetVerticalFlip(VerticalAlignment2 val)
    {
        this.SetProperty(PropertyId2.VerticalFlip, val);
    }

    /// <returns>未設定の場合は0</returns>
    public float GetCharSpacing()
    {
        return this.HasProperty(PropertyId2.CharSpacing) ? (float)this.GetProperty(PropertyId2.CharSpacing) : 0;
    }

    public void SetCharSpacing(float val)
    {
        this.SetProperty(PropertyId2.CharSpacing, val);
    }

    /// <returns>未設定の場合は0</returns>
    public float GetLineSpacing()
    {
        return this.HasProperty(PropertyId2.LineSpacing) ? (float)this.GetProperty(PropertyId2.LineSpacing) : 0;
    }

    public void SetLineSpacing(float val)
    {
        this.SetProperty(PropertyId2.LineSpacing, val);
    }

    /// <returns>未設定の場合は1</returns>
    public int GetResourceIndex()
    {
        // Besides its own use, this index keys the Bundled lookups for pattern colour, sample
        // count, miter limit and font name.
        return this.HasProperty(PropertyId2.ResourceIndex) ? (int)this.GetProperty(PropertyId2.ResourceIndex) : 1;
    }

    public void SetResourceIndex(int val)
    {
        this.SetProperty(PropertyId2.ResourceIndex, val);
    }

    /// <returns>パラメータに設定値が無い場合はFillStyle3.HOLLOW</returns>
    public FillStyle3 GetFillKind()
    {
        EntryValue a;
        // The result selects the branch in CreateFill and ApplyFillTo; Bundled picks the kind from
        // the fill index.
        if (TryGetPropertyState(EntryKey.FillKind, out a))
        {
            if (a == EntryValue.Bundled)
            {
                return DrawingDefaults.GetHatchKind(GetFillIndex());
            }
        }

        return this.HasProperty(PropertyId2.FillKind) ? (FillStyle3)this.GetProperty(PropertyId2.FillKind) : FillStyle3.HOLLOW;
    }

    public void SetFillKind(FillStyle3 val)
    {
        this.SetProperty(PropertyId2.FillKind, val);
    }

    public ColorValue9 GetFillPaint()
    {
        EntryValue a;
        // Bundled uses the fill index, and any other mode uses the palette colour at the theme's
        // quaternary index. With no state entry, the theme's quaternary brush is used, and callers
        // substitute Black when it is null.
        if (TryGetPropertyState(EntryKey.FillPaint, out a))
        {
            if (a == EntryValue.Bundled)
            {
                return DrawingDefaults.DefaultFill(GetFillIndex());
            }

            return PaletteColors.GetColor(GetResources().QuaternaryIndex());
        }

        return GetResources().QuaternaryBrush();
    }

    /// <returns>パラメータに設定値が無い場合はHatchStyle.Horizontal</returns>
    public HatchStyle GetHatchStyle()
    {
        EntryValue a;
        // The Bundled switch is read from the FillPaint entry, so one state entry governs both the
        // fill paint and the hatch style.
        if (TryGetPropertyState(EntryKey.FillPaint, out a))
        {
            if (a == EntryValue.Bundled)
            {
                return DrawingDefaults.ToHatchStyle(GetFillIndex());
            }
        }

        return this.HasProperty(PropertyId2.HatchStyle) ? (HatchStyle)this.GetProperty(PropertyId2.HatchStyle) : HatchStyle.Horizontal;
    }

    public void SetHatchStyle(HatchStyle val)
    {
        this.SetProperty(PropertyId2.HatchStyle, val);
    }

    /// <returns>未設定の場合は1</returns>
    public int GetFillIndex()
    {
        return this.HasProperty(PropertyId2.FillIndex) ? (int)this.GetProperty(PropertyId2.FillIndex) : 1;
    }

    public void SetFillIndex(int val)
    {
        this.SetProperty(PropertyId2.FillIndex, val);
    }

    public ColorValue9 GetBorderColor()
    {
        EntryValue a;
        // Segment count keys the Bundled lookups for border colour, marker shape and border
        // radius.
        if (TryGetPropertyState(EntryKey.BorderColor, out a))
        {
            if (a == EntryValue.Bundled)
            {
                return DrawingDefaults.DefaultMode(GetSegmentCount());
            }
        }

        return GetResources().QuinaryBrush();
    }

    /// <returns>パラメーターに設定値が無い場合はMarkerShape.DOT</returns>
    public MarkerShape GetMarkerShape()
    {
        EntryValue a;
        if (TryGetPropertyState(EntryKey.MarkerShape, out a))
        {
            if (a == EntryValue.Bundled)
            {
                return DrawingDefaults.ToCapStyle(GetSegmentCount());
            }
        }
        return this.HasProperty(PropertyId2.MarkerShape) ? (MarkerShape)this.GetProperty(PropertyId2.MarkerShape) : MarkerShape.DOT;
    }

    public void SetMarkerShape(MarkerShape val)
    {
        this.SetProperty(PropertyId2.MarkerShape, val);
    }

    public double GetBorderRadius()
    {
        EntryValue a;
        // Bundled takes the radius from DrawingDefaults. Any other mode scales the segment count,
        // so 3 segments give 15. With no state entry, the stored value is used, or 5 when unset.
        if (TryGetPropertyState(EntryKey.BorderRadius, out a))
        {
            if (a == EntryValue.Bundled)
            {
                return DrawingDefaults.DefaultMiterLimit(GetSegmentCount());
            }

            return GetSegmentCount() * 5;
        }

        return this.HasProperty(PropertyId2.BorderRadius) ? (double)this.GetProperty(PropertyId2.BorderRadius) : 5;
    }

    public void SetBorderRadius(double val)
    {
        this.SetProperty(PropertyId2.BorderRadius, val);
    }

    /// <returns>未設定の場合は1</returns>
    public int GetSegmentCount()
    {
        return this.HasProperty(PropertyId2.SegmentCount) ? (int)this.GetProperty(PropertyId2.SegmentCount) : 1;
    }

    public void SetSegmentCount(int val)
    {
        this.SetProperty(PropertyId2.SegmentCount, val);
    }

    public void LoadResource(string val)
    {
        // The name is handed to the factory and nothing is kept on this node.
        ObjectFactory4.NewNamedBuffer(val);
    }

    public void ReleaseContext()
    {
        // Disposes the top of the stack rather than this node; that pops only the top entry, and
        // it needs at least one open node or CurrentNode returns null.
        CurrentNode().Dispose();
    }

    public SharedState2 GetSharedState()
    {
        // Shared state lives on the root, so every node in one chain sees the same object.
        return IsRoot() ? sharedState : GetParent().GetSharedState();
    }

    public void SetLayer(int val)
    {
        this.SetProperty(PropertyId2.Layer, val);
    }

    public void ResetResources()
    {
        ObjectFactory4.NewByteBuffer();
    }

    public void DisposeContext()
    {
        // Same as ReleaseContext: it disposes the current top-of-stack node, whichever node it is
        // called on.
        CurrentNode().Dispose();
    }

    public ScaledSource CreateFill()
    {
        ScaledSource result = null;
        // HATCH and PATTERN give a hatch brush on a transparent background, and SOLID and HOLLOW
        // give a solid brush; in each case the fill paint falls back to Black. EMPTY gives a
        // transparent brush, and any other kind leaves the result null.
        if (FillStyle3.HATCH == GetFillKind())
        {
            result = new HatchFill(GetHatchStyle(), GetFillPaint() != null ? GetFillPaint() : ColorValue9.Black, ColorValue9.Transparent);
        }
        else if (FillStyle3.SOLID == GetFillKind())
        {
            result = new SolidFillBrush(GetFillPaint() != null ? GetFillPaint() : ColorValue9.Black);
        }
        else if (FillStyle3.HOLLOW == GetFillKind())
        {
            result = new SolidFillBrush(GetFillPaint() != null ? GetFillPaint() : ColorValue9.Black);
        }
        else if (FillStyle3.PATTERN == GetFillKind())
        {
            result = new HatchFill(GetHatchStyle(), GetFillPaint() != null ? GetFillPaint() : ColorValue9.Black, ColorValue9.Transparent);
        }
        else if (FillStyle3.EMPTY == GetFillKind())
        {
            result = new SolidFillBrush(ColorValue9.Transparent);
        }

        return result;
    }

    public StrokeStyle5 CreateStroke()
    {
        StrokeStyle5 result = null;

        // A null shadow colour means no pen is built at all, so callers must handle a null result.
        if (GetShadowColor() != null)
        {
            result = new StrokeStyle5(GetShadowColor(), GetOpacity());

            EntryValue valueStatus;
            // Bundled derives the dash from the pattern index. Otherwise a non-negative value is a
            // built-in DashStyle, and a negative one is a key into the pattern registry; for
            // example, -2 applies GetPatterns()[-2] if it is registered, else the pen keeps its
            // default dash.
            if ((TryGetPropertyState(EntryKey.DashPattern, out valueStatus) && EntryValue.Bundled == valueStatus))
            {
                result.DashStyle(DrawingDefaults.ToDashStyleFallback(GetPatternIndex()));
            }
            else if (HasProperty(PropertyId2.DashPattern))
            {
                if ((int)GetDashPattern() >= 0)
                {
                    result.DashStyle(GetDashPattern());
                }
                else
                {
                    int value = (int)GetDashPattern();

                    if (GetPatterns().Contains(value))
                    {
                        result.DashPattern(GetPatterns()[value]);
                    }
                }
            }

            if (HasProperty(PropertyId2.EndCap))
            {
                // One end-cap value is applied to both line ends.
                result.StartCap(GetEndCap());
                result.EndCap(GetEndCap());
            }

            if (HasProperty(PropertyId2.DashEnd))
            {
                result.DashCap(GetDashEnd());
            }

            if (HasProperty(PropertyId2.EdgeJoin))
            {
                // EdgeJoin has no typed getter, so its stored value is unboxed straight to
                // LineJoin.
                result.LineJoin((LineJoin)GetProperty(PropertyId2.EdgeJoin));
            }
        }

        return result;
    }

    public StrokeStyle5 CreateBorderStroke()
    {
        StrokeStyle5 result = null;

        // Mirrors CreateStroke, but uses the stroke colour and width with the DashStyle, StartCap,
        // DashCap and LineJoin properties.
        if (GetStrokeColor() != null)
        {
            result = new StrokeStyle5(GetStrokeColor(), GetStrokeWidth());

            EntryValue valueStatus;
            if ((TryGetPropertyState(EntryKey.DashStyle, out valueStatus) && EntryValue.Bundled == valueStatus))
            {
                result.DashStyle(DrawingDefaults.ToDashStyle(GetRawStrokeWidth()));
            }
            else if (HasProperty(PropertyId2.DashStyle))
            {
                if ((int)GetDashStyle() >= 0)
                {
                    result.DashStyle(GetDashStyle());
                }
                else
                {
                    int value = (int)GetDashStyle();

                    if (GetPatterns().Contains(value))
                    {
                        result.DashPattern(GetPatterns()[value]);
                    }
                }
            }

            if (HasProperty(PropertyId2.StartCap))
            {
                // The start-cap value is applied to both ends.
                result.StartCap(GetStartCap());
                result.EndCap(GetStartCap());
            }

            if (HasProperty(PropertyId2.DashCap))
            {
                result.DashCap(GetDashCap());
            }

            if (HasProperty(PropertyId2.LineJoin))
            {
                result.LineJoin(GetLineJoin());
            }
        }

        return result;
    }

    public TextFont CreateFont()
    {
        FontNameParser dScp = new FontNameParser();
        // The font name depends on the font-family state and properties, and the second argument
        // is the sample count, which defaults to 1.
        string asString = GetFontName();

        return dScp.CreateFont(asString, GetSampleCount());
    }

    public virtual bool CanAccept(Pair6 a)
    {
        // Base behaviour accepts every pair and rejects none; subclasses can override both
        // methods.
        return true;
    }

    public virtual bool CanReject(Pair6 a)
    {
        return false;
    }

    private Dictionary<EntryKey, EntryValue> GetPropertyStates()
    {
        return IsRoot() ? propertyStates : GetParent().GetPropertyStates();
    }

    public ThemeColors GetResources()
    {
        return IsRoot() ? resources : GetParent().GetResources();
    }

    public PageRegistry GetPatterns()
    {
        return IsRoot() ? patterns : GetParent().GetPatterns();
    }

    /// <returns>描画処理実行中であれば true。</returns>
    public bool IsRecording()
    {
        return IsRoot() ? recording : GetParent().IsRecording();
    }

    public SizedItem[] GetFragments()
    {
        // Returns a copy, so callers cannot add to or remove from the fragment list.
        SizedItem[] result = new SizedItem[this.fragments.Count];
        this.fragments.CopyTo(result);
        return result;
    }

    public bool IsDirty()
    {
        return this.dirty;
    }

    public void SetDirty(bool val)
    {
        this.dirty = val;
    }

    public System.Drawing.RectangleF GetBounds()
    {
        return this.bounds;
    }

    public void BeginRecording()
    {
        // Replaces any uncommitted drawables. AddDrawable checks the root's flag, so nodes below
        // the root can add only once the root has begun recording.
        this.recording = true;
        this.drawables = new ItemCollection3();
    }

    public void EndRecording()
    {
        // Rendering happens before the flag is cleared. Bounds are not reset, so the next
        // fragment's background also covers earlier recordings.
        this.AddFragment();
        this.recording = false;
    }

    protected virtual void AddFragment()
    {
        // Render also grows bounds when a background is present.
        StyledElement3 temp = Render();
        this.fragments.Add(this.CreateSizedItem(temp));
    }

    protected virtual StyledElement3 CreateRenderResult()
    {
        return new StyledElement3();
    }

    protected StyledElement3 Render()
    {
        // A subclass can supply a different result type through this hook.
        StyledElement3 result = this.CreateRenderResult();

        // Sorts the collected drawables in place before they are copied out.
        this.drawables.SortEntries();

        if (this.fillColor != null)
        {
            GraphicsPath2 mgGr;

            System.Drawing.SizeF size;
            System.Drawing.PointF location;
            // With frame points, the background spans the frame and the bounds. For example, frame
            // (0,0,100,50) and bounds (-10,5,80,70) give location (-10,0) and size (100,70): the
            // minimum of each origin and the maximum of each size.
            if (GetFrame().GetHasPoints())
            {
                SizeF parentSize = this.GetFrameSize();
                SizeF tempSize = new SizeF(Math.Max(parentSize.Width, this.bounds.Width), Math.Max(parentSize.Height, this.bounds.Height));

                size = tempSize;

                System.Drawing.RectangleF rectF = GetFrame().GetBounds();
                float x = Math.Min(rectF.X, this.bounds.X);

                rectF = GetFrame().GetBounds();
                float y = Math.Min(rectF.Y, this.bounds.Y);

                location = new System.Drawing.PointF(x, y);
            }
            else
            {
                size = this.bounds.Size;
                location = this.bounds.Location;
            }

            mgGr = GraphicsPath2.FromRectangle(new System.Drawing.RectangleF(location, size));

            // In this class the stroke-paint slot carries a ScaledSource brush, as in ApplyFillTo,
            // and the fill-paint slot carries the StrokeStyle5 pen.
            mgGr.SetStrokePaint(new SolidFillBrush(this.fillColor));

            // Added before the drawables, so the background is the first child.
            result.AddChild(mgGr);

            float baseline;

            BoundsAccumulator accumulator = new BoundsAccumulator();
            mgGr.Accept(accumulator);
            baseline = accumulator.GetBounds().Location.X;

            // The box is merged only when all four components are numbers. float.Equals, unlike
            // ==, is true for NaN against NaN, so these tests catch NaN.
            if (!baseline.Equals(float.NaN))
            {
                baseline = accumulator.GetBounds().Location.Y;
                if (!baseline.Equals(float.NaN))
                {
                    baseline = accumulator.GetBounds().Size.Width;
                    if (!baseline.Equals(float.NaN))
                    {
                        baseline = accumulator.GetBounds().Size.Height;
                        if (!baseline.Equals(float.NaN))
                        {
                            this.bounds = this.bounds.IsEmpty ? accumulator.GetBounds() : System.Drawing.RectangleF.Union(this.bounds, accumulator.GetBounds());
                        }
                    }
                }
            }
        }

        result.AddChildren(this.drawables.ToArray());
        return result;
    }

    /// <summary>
    /// HOLLOW puts a pen in the fill-paint slot and leaves the stroke-paint slot untouched. The pen
    /// is the outline pen when visible, otherwise one built from the fill paint or Black.
    /// </summary>
    public void ApplyFillTo(GraphicsPath2 mgcIcon)
    {
        if (FillStyle3.HOLLOW == GetFillKind())
        {
            if (IsVisible())
            {
                mgcIcon.SetFillPaint(CreateStroke());
            }
            else
            {
                mgcIcon.SetFillPaint(new StrokeStyle5(GetFillPaint() != null ? GetFillPaint() : ColorValue9.Black));
            }

            return;
        }

        ScaledSource mgPtnAs = null;
        StrokeStyle5 scpFs = null;

        // For the other kinds, the brush and the outline pen are chosen separately and both are
        // written at the end, either of them possibly null.
        if (FillStyle3.HATCH == GetFillKind())
        {
            mgPtnAs = new HatchFill(GetHatchStyle(), GetFillPaint() != null ? GetFillPaint() : ColorValue9.Black, ColorValue9.Transparent);
            if (IsVisible())
            {
                scpFs = CreateStroke();
            }
        }
        else if (FillStyle3.SOLID == GetFillKind())
        {
            mgPtnAs = new SolidFillBrush(GetFillPaint() != null ? GetFillPaint() : ColorValue9.Black);

            // SOLID outlines only when Visible was set explicitly somewhere in the chain, while
            // HATCH and EMPTY outline when it is unset. PATTERN, or an unlisted kind, gets no
            // outline.
            if (this.HasProperty(PropertyId2.Visible) && IsVisible())
            {
                scpFs = CreateStroke();
            }
        }
        else if (FillStyle3.PATTERN == GetFillKind())
        {
            mgPtnAs = new HatchFill(GetHatchStyle(), GetFillPaint() != null ? GetFillPaint() : ColorValue9.Black, ColorValue9.Transparent);
        }
        else if (FillStyle3.EMPTY == GetFillKind())
        {
            mgPtnAs = null;

            if (IsVisible())
            {
                scpFs = CreateStroke();
            }
        }

        mgcIcon.SetStrokePaint(mgPtnAs);
        mgcIcon.SetFillPaint(scpFs);
    }

    public virtual void AddDrawable(Node5 bgcCanvas)
    {
        // Checks the root's recording flag, not this node's.
        if (!IsRecording())
        {
            throw new System.NotSupportedException(string.Empty);
        }

        if (this.clipPath != null)
        {
            // Only GraphicsPath2 drawables receive the clip; other node types are added unclipped.
            GraphicsPath2 ann = bgcCanvas as GraphicsPath2;

            if (ann != null)
            {
                ann.SetNode(this.clipPath);
            }
        }

        this.drawables.Add(bgcCanvas);

        // The same NaN-guarded merge as in Render grows this node's bounds with the new drawable's
        // box.
        BoundsAccumulator accumulator = new BoundsAccumulator();
        bgcCanvas.Accept(accumulator);
        float baseline = accumulator.GetBounds().Location.X;

        if (!baseline.Equals(float.NaN))
        {
            baseline = accumulator.GetBounds().Location.Y;
            if (!baseline.Equals(float.NaN))
            {
                baseline = accumulator.GetBounds().Size.Width;
                if (!baseline.Equals(float.NaN))
                {
                    baseline = accumulator.GetBounds().Size.Height;
                    if (!baseline.Equals(float.NaN))
                    {
                        this.bounds = this.bounds.IsEmpty ? accumulator.GetBounds() : System.Drawing.RectangleF.Union(this.bounds, accumulator.GetBounds());
                    }
                }
            }
        }
    }

    public TextLineLayout CreateText(string name, PointF plc, bool bl)
    {
        // Delegates to the overload taking a size, passing SizeF.Empty.
        return this.CreateText(name, plc, SizeF.Empty, bl);
    }

    public void DrawText(string val, bool dirty)
    {
        // The font, colour and miter limit are read from the chain at call time, so changing
        // properties between calls styles each run differently. textLayout must already be set.
        this.textLayout.AddRun(val, this.CreateFont(), this.GetPatternColor(), this.GetMiterLimit());
        if (dirty)
        {
            this.textLayout = null;
        }
    }

    public void SetClipBounds(System.Drawing.RectangleF val)
    {
        this.clipPath = GraphicsPath2.FromRectangle(val);
    }

    /// <summary>  
    /// 背景Colorを設定します 
    /// </summary>
    public void SetFillColor(ColorValue9 val)
    {
        this.fillColor = val;
    }

    public void SetPropertyState(EntryKey key, EntryValue val)
    {
        // Writes into the root's map from any node, so the mode applies to every node sharing that
        // root.
        if(this.GetPropertyStates().ContainsKey(key)){
            this.GetPropertyStates()[key] = val;
        }else{
            this.GetPropertyStates().Add(key, val);
        }
    }

    public bool HasPropertyState(EntryKey k)
    {
        return this.GetPropertyStates().ContainsKey(k);
    }

    /// <summary>  
    /// 見つからない場合はfalseを返し、さもなければtrueを返します。 
    /// </summary>
    public bool TryGetPropertyState(EntryKey k, out EntryValue val)
    {
        // TryGetValue already leaves the value at its default on a miss; the getters act only when
        // the result is true.
        bool result = this.GetPropertyStates().TryGetValue(k, out val);
        if (!result)
        {
            val = default(EntryValue);
        }
        return result;
    }

    public void Dispose()
    {
        // There is no finalizer, and the flag argument is not read by this base implementation.
        this.ReleaseResources(true);
    }

    protected virtual void ReleaseResources(bool val)
    {
        // Pops until this node is removed, so nodes pushed after it are discarded as well. With
        // stack A, B, C, disposing B pops C and B and leaves A; a node not on the stack, such as
        // one already disposed, empties it completely.
        while (GetStack().Count != 0)
        {
            var obj = GetStack().Pop();
            if (obj == this)
            {
                break;
            }
        }

        // Dropping the cache entry lets GetStack start a new stack the next time a node is
        // created.
        if (GetStack().Count == 0)
        {
            LookupCache<string, Stack<StyleNode>>.GetInstance().Remove(StringDecoder2.GetString(1580727339));
        }
    }
}
