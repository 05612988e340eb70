/*
 * Holds the per-node state of an abstract layout or style tree node. That state includes plain
 * flags and offsets, child nodes, and several groups of values kept as CachedResult objects
 * obtained from shared holders. Each grouped setter reads the current value, changes one field,
 * and asks the matching holder for a cached result for the new value, which then replaces the
 * field. Several getters add these values into composed offsets that feed Translate and Transform.
 * ChildList keeps every contained child's Target pointing at the owning node and clears it when
 * the child leaves. Next and CloneWithChildList build copies that re-obtain every cached group.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract partial class ElementNode5 : IPropertySet, IDisposable
{
    /// <summary>
    /// When non-null, Parts() returns this list instead of the child list; null makes Parts() fall
    /// back to Extent().
    /// </summary>
    private IList<IPropertySet> m_parts;
    private NodeOptions m_style;
    /// <summary>
    /// Backs Mass, Depth, Acceleration, Friction, Center, Weight2, Stride, Padding, Ratio, Step,
    /// Span, Cursor, Skew, Origin, Size, Rotation and Anchor; setters replace this reference
    /// instead of changing the held object.
    /// </summary>
    private CachedResult<ValueRecord3> m_tint;
    /// <summary>
    /// Backs Clip, Fill, Angle, Border, Corner, IsTransparent, Weight3, Zoom, Speed and Crop.
    /// </summary>
    private CachedResult<ShapeBounds> m_scale;
    /// <summary>
    /// Backs Image, Icon, Texture, Sprite, Sheet, Atlas, Brush and Pen.
    /// </summary>
    private CachedResult<RenderKey> m_layer;
    /// <summary>
    /// Backs Limit, Spacing, Inset and Reach.
    /// </summary>
    private CachedResult<KeyTuple> m_filter;
    /// <summary>
    /// Backs Opacity, Shadow, Outline, Bounds, Owner, Parent, Velocity and Root.
    /// </summary>
    private CachedResult<BoundsState> m_bounds;
    /// <summary>
    /// Holds the primary and secondary values that ResolveForward and ResolveReverse fall back from
    /// when they are zero.
    /// </summary>
    private CachedResult<KeyPair> m_mode;
    private bool m_isVisible;
    private bool m_isSticky;
    private bool m_isMuted;
    private bool m_isFocused;
    private bool m_isDirty;
    private bool m_isCached;
    private bool m_isLooping;
    private string m_name;
    private int m_index;
    private int m_priority;
    private bool m_isLocked;
    private TreeNode7 m_color;
    private bool m_isHidden;
    private bool m_isAligned;
    private CssValue m_front;
    private CssValue m_host;
    /// <summary>
    /// Horizontal and Vertical are the two values Translate2 shifts; they also start the sums in
    /// Delta, Pivot, Baseline, Margin, Gap and Ceiling.
    /// </summary>
    private CssValue m_horizontal;
    private CssValue m_vertical;
    private Dictionary<string, List<int>> m_groups;
    /// <summary>
    /// Child list whose owner is this node; Extent(value) keeps the children's Target in step with
    /// that ownership.
    /// </summary>
    private ChildList m_extent;
    /// <summary>
    /// Created once by the static constructor and assigned to every new instance, so fresh nodes
    /// share these cached results until a setter replaces one.
    /// </summary>
    private static readonly CachedResult<ValueRecord3> TintDefault;
    private static readonly CachedResult<ShapeBounds> ScaleDefault;
    private static readonly CachedResult<KeyPair> ModeDefault;
    private static readonly CachedResult<RenderKey> LayerDefault;
    private static readonly CachedResult<KeyTuple> FilterDefault;
    private static readonly CachedResult<BoundsState> BoundsDefault;
    private StyleKeys m_styleKeys;
    /// <summary>
    /// Set by the ChildList this node is placed in, and cleared to null when it is removed;
    /// separate from Owner and Parent, which live in m_bounds.
    /// </summary>
    private IPropertySet m_target;

    /// <summary>
    /// style must not be null, because GetElement is called on it before any other use.
    /// </summary>
    protected ElementNode5(NodeOptions style)
    {
        Vector2Value(new StyleKeys());
        Style(style);
        // The tag name of the style's element becomes the node name; with no element the name is
        // the empty string.
        Name(style.GetElement() != null ? style.GetElement().TagName : string.Empty);
        // m_extent is still null here, so the setter has no previous list to detach and only makes
        // this node the new list's owner.
        Extent(new ChildList((IPropertySet)this));
        IsSticky(false);
        IsMuted(false);
        // Starts every cached group at the shared default instead of asking the holders again for
        // each node.
        m_tint = TintDefault;
        m_scale = ScaleDefault;
        m_mode = ModeDefault;
        m_layer = LayerDefault;
        m_filter = FilterDefault;
        m_bounds = BoundsDefault;
    }

    /// <summary>
    /// Each default is obtained from its holder with the type's default value. RenderKey is the
    /// exception: its four EndpointPair parts are first set to EndpointPair.Empty.
    /// </summary>
    static ElementNode5()
    {
        TintDefault = JuoSingleton.GetInstance().Get(default(ValueRecord3));
        ScaleDefault = SharedInstanceHolder.GetInstance().Get(default(ShapeBounds));
        ModeDefault = SingletonHolder.GetInstance().Get(default(KeyPair));
        SharedInstanceProvider2 provider = SharedInstanceProvider2.GetInstance();
        RenderKey layer = default(RenderKey);
        layer.fourthPart = EndpointPair.Empty;
        layer.thirdPart = EndpointPair.Empty;
        layer.firstPart = EndpointPair.Empty;
        layer.secondPart = EndpointPair.Empty;
        LayerDefault = provider.Get(layer);
        FilterDefault = SingletonHolder4.GetInstance().Get(default(KeyTuple));
        BoundsDefault = XgmInstanceHolder.GetInstance().Get(default(BoundsState));
    }

    /// <summary>
    /// Translate2 walks this sequence, so overriding it changes which nodes a translation reaches.
    /// </summary>
    public virtual IEnumerable<IPropertySet> Children()
    {
        return Extent();
    }

    /// <summary>
    /// ToString passes this value to KindLookup.GetKindName; here it is the default NodeKind8.
    /// </summary>
    public virtual NodeKind8 Font()
    {
        return default(NodeKind8);
    }

    public NodeOptions Style()
    {
        return m_style;
    }

    public void Style(NodeOptions value)
    {
        m_style = value;
    }

    public bool IsVisible()
    {
        return m_isVisible;
    }

    public void IsVisible(bool value)
    {
        m_isVisible = value;
    }

    public bool IsSticky()
    {
        return m_isSticky;
    }

    public void IsSticky(bool value)
    {
        m_isSticky = value;
    }

    public bool IsMuted()
    {
        return m_isMuted;
    }

    public void IsMuted(bool value)
    {
        m_isMuted = value;
    }

    public bool IsFocused()
    {
        return m_isFocused;
    }

    public void IsFocused(bool value)
    {
        m_isFocused = value;
    }

    public bool IsDirty()
    {
        return m_isDirty;
    }

    public void IsDirty(bool value)
    {
        m_isDirty = value;
    }

    public bool IsCached()
    {
        return m_isCached;
    }

    public void IsCached(bool value)
    {
        m_isCached = value;
    }

    public bool IsLooping()
    {
        return m_isLooping;
    }

    public void IsLooping(bool value)
    {
        m_isLooping = value;
    }

    public string Name()
    {
        return m_name;
    }

    public void Name(string value)
    {
        m_name = value;
    }

    public int Index()
    {
        return m_index;
    }

    public void Index(int value)
    {
        m_index = value;
    }

    public int Priority()
    {
        return m_priority;
    }

    public void Priority(int value)
    {
        m_priority = value;
    }

    public bool IsLocked()
    {
        return m_isLocked;
    }

    public void IsLocked(bool value)
    {
        m_isLocked = value;
    }

    public TreeNode7 Color()
    {
        return m_color;
    }

    public void Color(TreeNode7 value)
    {
        m_color = value;
    }

    public bool IsHidden()
    {
        return m_isHidden;
    }

    public void IsHidden(bool value)
    {
        m_isHidden = value;
    }

    public bool IsAligned()
    {
        return m_isAligned;
    }

    public void IsAligned(bool value)
    {
        m_isAligned = value;
    }

    public CssValue Front()
    {
        return m_front;
    }

    public void Front(CssValue value)
    {
        m_front = value;
    }

    public CssValue Host()
    {
        return m_host;
    }

    public void Host(CssValue value)
    {
        m_host = value;
    }

    public CssValue Horizontal()
    {
        return m_horizontal;
    }

    public void Horizontal(CssValue value)
    {
        m_horizontal = value;
    }

    public CssValue Vertical()
    {
        return m_vertical;
    }

    public void Vertical(CssValue value)
    {
        m_vertical = value;
    }

    public ChildList Extent()
    {
        return m_extent;
    }

    /// <summary>
    /// The list being replaced has its owner set to null, which clears Target on each of its
    /// children, before the new list is adopted. value must not be null, because SetOwner is called
    /// on it.
    /// </summary>
    public void Extent(ChildList value)
    {
        if (m_extent != null)
        {
            m_extent.SetOwner(null);
        }
        m_extent = value;
        m_extent.SetOwner(this);
    }

    /// <summary>
    /// Returns m_parts when it was set, otherwise the child list itself, so callers always receive
    /// a list.
    /// </summary>
    public IList<IPropertySet> Parts()
    {
        return m_parts ?? Extent();
    }

    public void Parts(IList<IPropertySet> value)
    {
        m_parts = value;
    }

    /// <summary>
    /// True only for the Inline and InlineTable display kinds.
    /// </summary>
    public bool IsSplit()
    {
        DisplayKind display = Style().GetDisplayKind();
        return display == DisplayKind.InlineTable || display == DisplayKind.Inline;
    }

    /// <summary>
    /// True when the style's position is anything but the default value; Translate2 and IsSelected
    /// use this to recognise positioned nodes.
    /// </summary>
    public bool IsEnabled()
    {
        return Style().GetPosition() != default;
    }

    public virtual bool IsReversed()
    {
        return false;
    }

    public virtual bool IsClipped()
    {
        return false;
    }

    public virtual bool IsAnimated()
    {
        return false;
    }

    public virtual bool IsOpaque()
    {
        return false;
    }

    /// <summary>
    /// Example: Host 10, Ratio 2, Step 3 gives Floor 15. Offset then adds Skew and Origin, and
    /// Velocity2 adds Mass and Depth on top of Offset.
    /// </summary>
    public CssValue Floor()
    {
        return Host() + Ratio() + Step();
    }

    public CssValue Offset()
    {
        return Floor() + Skew() + Origin();
    }

    public CssValue Velocity2()
    {
        return Offset() + Mass() + Depth();
    }

    /// <summary>
    /// Margin, Gap and Ceiling all start from Vertical and add values drawn from m_tint; Gap is
    /// Margin plus Ratio and Skew.
    /// </summary>
    public CssValue Margin()
    {
        return Vertical() + Mass();
    }

    /// <summary>
    /// Advance starts from Front. Stretch adds Size and Rotation to Advance, and Weight adds
    /// Acceleration and Friction to Stretch.
    /// </summary>
    public CssValue Advance()
    {
        return Front() + Span() + Cursor();
    }

    public CssValue Stretch()
    {
        return Advance() + Size() + Rotation();
    }

    public CssValue Weight()
    {
        return Stretch() + Acceleration() + Friction();
    }

    /// <summary>
    /// The horizontal sums use Acceleration, Span and Size. Pivot is Horizontal plus Acceleration,
    /// Baseline adds Size to that, and Delta also adds Span.
    /// </summary>
    public CssValue Delta()
    {
        return Horizontal() + Acceleration() + Span() + Size();
    }

    public CssValue Gap()
    {
        return Vertical() + Mass() + Ratio() + Skew();
    }

    public CssValue Pivot()
    {
        return Horizontal() + Acceleration();
    }

    public CssValue Baseline()
    {
        return Horizontal() + Acceleration() + Size();
    }

    public CssValue Ceiling()
    {
        return Vertical() + Mass() + Skew();
    }

    public ValueRecord3 Tint()
    {
        return m_tint.GetValue();
    }

    /// <summary>
    /// The holder is asked for a new cached result only when Equals reports a change; setting an
    /// equal record keeps the current reference.
    /// </summary>
    public void Tint(ValueRecord3 value)
    {
        if (!m_tint.GetValue().Equals(value))
        {
            m_tint = JuoSingleton.GetInstance().Get(value);
        }
    }

    /// <summary>
    /// Each accessor in this group maps to one field of the m_tint record; this one is Value03.
    /// </summary>
    public CssValue Mass()
    {
        return m_tint.GetValue().Value03;
    }

    /// <summary>
    /// Pattern shared by every m_tint setter: read the record, return early if the field already
    /// equals value, otherwise set the field and replace m_tint with the holder's result for the
    /// changed record.
    /// </summary>
    public void Mass(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value03 == value)
        {
            return;
        }
        record.Value03 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Depth()
    {
        return m_tint.GetValue().Value04;
    }

    public void Depth(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value04 == value)
        {
            return;
        }
        record.Value04 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Acceleration()
    {
        return m_tint.GetValue().Value01;
    }

    public void Acceleration(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value01 == value)
        {
            return;
        }
        record.Value01 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Friction()
    {
        return m_tint.GetValue().Value02;
    }

    public void Friction(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value02 == value)
        {
            return;
        }
        record.Value02 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Center()
    {
        return m_tint.GetValue().Value14;
    }

    public void Center(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value14 == value)
        {
            return;
        }
        record.Value14 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Weight2()
    {
        return m_tint.GetValue().Value15;
    }

    public void Weight2(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value15 == value)
        {
            return;
        }
        record.Value15 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Stride()
    {
        return m_tint.GetValue().Value16;
    }

    public void Stride(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value16 == value)
        {
            return;
        }
        record.Value16 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Padding()
    {
        return m_tint.GetValue().Value17;
    }

    public void Padding(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value17 == value)
        {
            return;
        }
        record.Value17 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Ratio()
    {
        return m_tint.GetValue().Value07;
    }

    public void Ratio(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value07 == value)
        {
            return;
        }
        record.Value07 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Step()
    {
        return m_tint.GetValue().Value08;
    }

    public void Step(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value08 == value)
        {
            return;
        }
        record.Value08 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Span()
    {
        return m_tint.GetValue().Value05;
    }

    public void Span(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value05 == value)
        {
            return;
        }
        record.Value05 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Cursor()
    {
        return m_tint.GetValue().Value06;
    }

    public void Cursor(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value06 == value)
        {
            return;
        }
        record.Value06 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Skew()
    {
        return m_tint.GetValue().Value11;
    }

    public void Skew(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value11 == value)
        {
            return;
        }
        record.Value11 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Origin()
    {
        return m_tint.GetValue().Value12;
    }

    public void Origin(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value12 == value)
        {
            return;
        }
        record.Value12 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Size()
    {
        return m_tint.GetValue().Value09;
    }

    public void Size(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value09 == value)
        {
            return;
        }
        record.Value09 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Rotation()
    {
        return m_tint.GetValue().Value10;
    }

    public void Rotation(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value10 == value)
        {
            return;
        }
        record.Value10 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public CssValue Anchor()
    {
        return m_tint.GetValue().Value13;
    }

    public void Anchor(CssValue value)
    {
        ValueRecord3 record = m_tint.GetValue();
        if (record.Value13 == value)
        {
            return;
        }
        record.Value13 = value;
        m_tint = JuoSingleton.GetInstance().Get(record);
    }

    public ShapeBounds Scale()
    {
        return m_scale.GetValue();
    }

    /// <summary>
    /// Same rule as the Tint setter: the cached result is replaced only when Equals finds a
    /// difference.
    /// </summary>
    public void Scale(ShapeBounds value)
    {
        if (!m_scale.GetValue().Equals(value))
        {
            m_scale = SharedInstanceHolder.GetInstance().Get(value);
        }
    }

    public CssValue Clip()
    {
        return m_scale.GetValue().center;
    }

    /// <summary>
    /// Clip and Fill compare with Equals, so any difference, however small, triggers a new cached
    /// result.
    /// </summary>
    public void Clip(CssValue value)
    {
        ShapeBounds bounds = m_scale.GetValue();
        if (bounds.center.Equals(value))
        {
            return;
        }
        bounds.center = value;
        m_scale = SharedInstanceHolder.GetInstance().Get(bounds);
    }

    public CssValue Fill()
    {
        return m_scale.GetValue().extent;
    }

    public void Fill(CssValue value)
    {
        ShapeBounds bounds = m_scale.GetValue();
        if (bounds.extent.Equals(value))
        {
            return;
        }
        bounds.extent = value;
        m_scale = SharedInstanceHolder.GetInstance().Get(bounds);
    }

    public float Angle()
    {
        return m_scale.GetValue().angle;
    }

    public void Angle(float value)
    {
        ShapeBounds bounds = m_scale.GetValue();
        if (bounds.angle == value)
        {
            return;
        }
        bounds.angle = value;
        m_scale = SharedInstanceHolder.GetInstance().Get(bounds);
    }

    public CssValue Border()
    {
        return m_scale.GetValue().start;
    }

    /// <summary>
    /// Differences below 0.0001 count as equal. Example: a start of 5 and a value of 5.00005 return
    /// with nothing changed, while 5.001 replaces m_scale. Corner and Weight3 use the same
    /// tolerance.
    /// </summary>
    public void Border(CssValue value)
    {
        ShapeBounds bounds = m_scale.GetValue();
        if (Math.Abs((float)(bounds.start - value)) < 0.0001f)
        {
            return;
        }
        bounds.start = value;
        m_scale = SharedInstanceHolder.GetInstance().Get(bounds);
    }

    public CssValue Corner()
    {
        return m_scale.GetValue().end;
    }

    public void Corner(CssValue value)
    {
        ShapeBounds bounds = m_scale.GetValue();
        if (Math.Abs((float)(bounds.end - value)) < 0.0001f)
        {
            return;
        }
        bounds.end = value;
        m_scale = SharedInstanceHolder.GetInstance().Get(bounds);
    }

    public bool IsTransparent()
    {
        return m_scale.GetValue().closed;
    }

    public void IsTransparent(bool value)
    {
        ShapeBounds bounds = m_scale.GetValue();
        if (bounds.closed == value)
        {
            return;
        }
        bounds.closed = value;
        m_scale = SharedInstanceHolder.GetInstance().Get(bounds);
    }

    public CssValue Weight3()
    {
        return m_scale.GetValue().control;
    }

    public void Weight3(CssValue value)
    {
        ShapeBounds bounds = m_scale.GetValue();
        if (Math.Abs((float)(bounds.control - value)) < 0.0001f)
        {
            return;
        }
        bounds.control = value;
        m_scale = SharedInstanceHolder.GetInstance().Get(bounds);
    }

    public float Zoom()
    {
        return m_scale.GetValue().width;
    }

    /// <summary>
    /// Zoom and Speed apply the same 0.0001 tolerance directly to floats, without a CssValue cast.
    /// </summary>
    public void Zoom(float value)
    {
        ShapeBounds bounds = m_scale.GetValue();
        if (Math.Abs(bounds.width - value) < 0.0001f)
        {
            return;
        }
        bounds.width = value;
        m_scale = SharedInstanceHolder.GetInstance().Get(bounds);
    }

    public float Speed()
    {
        return m_scale.GetValue().speed;
    }

    public void Speed(float value)
    {
        ShapeBounds bounds = m_scale.GetValue();
        if (Math.Abs(bounds.speed - value) < 0.0001f)
        {
            return;
        }
        bounds.speed = value;
        m_scale = SharedInstanceHolder.GetInstance().Get(bounds);
    }

    public CssValue Crop()
    {
        return m_scale.GetValue().offset;
    }

    /// <summary>
    /// The tolerance test is applied only when the current offset is non-zero. While it is zero,
    /// every call stores value and re-obtains m_scale, even when value is zero too.
    /// </summary>
    public void Crop(CssValue value)
    {
        ShapeBounds bounds = m_scale.GetValue();
        if (!bounds.offset.IsZero())
        {
            if (Math.Abs((float)(bounds.offset - value)) < 0.0001f)
            {
                return;
            }
        }
        bounds.offset = value;
        m_scale = SharedInstanceHolder.GetInstance().Get(bounds);
    }

    public RenderKey Layer()
    {
        return m_layer.GetValue();
    }

    /// <summary>
    /// m_layer is replaced only when the whole RenderKey differs by Equals.
    /// </summary>
    public void Layer(RenderKey value)
    {
        if (!m_layer.GetValue().Equals(value))
        {
            m_layer = SharedInstanceProvider2.GetInstance().Get(value);
        }
    }

    public KeyPair Mode()
    {
        return m_mode.GetValue();
    }

    public void Mode(KeyPair value)
    {
        if (!m_mode.GetValue().Equals(value))
        {
            m_mode = SingletonHolder.GetInstance().Get(value);
        }
    }

    public EndpointPair Image()
    {
        return m_layer.GetValue().firstPart;
    }

    /// <summary>
    /// The four EndpointPair setters decide equality with MatchesPair instead of Equals before
    /// rebuilding m_layer.
    /// </summary>
    public void Image(EndpointPair value)
    {
        RenderKey key = m_layer.GetValue();
        if (key.firstPart.MatchesPair(value))
        {
            return;
        }
        key.firstPart = value;
        m_layer = SharedInstanceProvider2.GetInstance().Get(key);
    }

    public EndpointPair Icon()
    {
        return m_layer.GetValue().secondPart;
    }

    public void Icon(EndpointPair value)
    {
        RenderKey key = m_layer.GetValue();
        if (key.secondPart.MatchesPair(value))
        {
            return;
        }
        key.secondPart = value;
        m_layer = SharedInstanceProvider2.GetInstance().Get(key);
    }

    public EndpointPair Texture()
    {
        return m_layer.GetValue().thirdPart;
    }

    public void Texture(EndpointPair value)
    {
        RenderKey key = m_layer.GetValue();
        if (key.thirdPart.MatchesPair(value))
        {
            return;
        }
        key.thirdPart = value;
        m_layer = SharedInstanceProvider2.GetInstance().Get(key);
    }

    public EndpointPair Sprite()
    {
        return m_layer.GetValue().fourthPart;
    }

    public void Sprite(EndpointPair value)
    {
        RenderKey key = m_layer.GetValue();
        if (key.fourthPart.MatchesPair(value))
        {
            return;
        }
        key.fourthPart = value;
        m_layer = SharedInstanceProvider2.GetInstance().Get(key);
    }

    public IOutlineNode Sheet()
    {
        return m_layer.GetValue().extra;
    }

    /// <summary>
    /// Sheet, Atlas, Brush and Pen compare with object.Equals, so two nulls count as equal and
    /// leave m_layer unchanged.
    /// </summary>
    public void Sheet(IOutlineNode value)
    {
        RenderKey key = m_layer.GetValue();
        if (object.Equals(key.extra, value))
        {
            return;
        }
        key.extra = value;
        m_layer = SharedInstanceProvider2.GetInstance().Get(key);
    }

    public IPathBuilder4 Atlas()
    {
        return m_layer.GetValue().context;
    }

    public void Atlas(IPathBuilder4 value)
    {
        RenderKey key = m_layer.GetValue();
        if (object.Equals(key.context, value))
        {
            return;
        }
        key.context = value;
        m_layer = SharedInstanceProvider2.GetInstance().Get(key);
    }

    public OverflowMode Brush()
    {
        return m_layer.GetValue().primary;
    }

    public void Brush(OverflowMode value)
    {
        RenderKey key = m_layer.GetValue();
        if (object.Equals(key.primary, value))
        {
            return;
        }
        key.primary = value;
        m_layer = SharedInstanceProvider2.GetInstance().Get(key);
    }

    public OverflowMode Pen()
    {
        return m_layer.GetValue().secondary;
    }

    public void Pen(OverflowMode value)
    {
        RenderKey key = m_layer.GetValue();
        if (object.Equals(key.secondary, value))
        {
            return;
        }
        key.secondary = value;
        m_layer = SharedInstanceProvider2.GetInstance().Get(key);
    }

    public KeyTuple Filter()
    {
        return m_filter.GetValue();
    }

    /// <summary>
    /// m_filter is replaced only when the whole KeyTuple differs.
    /// </summary>
    public void Filter(KeyTuple value)
    {
        if (!m_filter.GetValue().Equals(value))
        {
            m_filter = SingletonHolder4.GetInstance().Get(value);
        }
    }

    public CssValue Limit()
    {
        return m_filter.GetValue().First;
    }

    /// <summary>
    /// Limit, Spacing, Inset and Reach each replace one KeyTuple member, using object.Equals to
    /// skip unchanged values.
    /// </summary>
    public void Limit(CssValue value)
    {
        KeyTuple tuple = m_filter.GetValue();
        if (object.Equals(tuple.First, value))
        {
            return;
        }
        tuple.First = value;
        m_filter = SingletonHolder4.GetInstance().Get(tuple);
    }

    public CssValue Spacing()
    {
        return m_filter.GetValue().Second;
    }

    public void Spacing(CssValue value)
    {
        KeyTuple tuple = m_filter.GetValue();
        if (object.Equals(tuple.Second, value))
        {
            return;
        }
        tuple.Second = value;
        m_filter = SingletonHolder4.GetInstance().Get(tuple);
    }

    public CssValue Inset()
    {
        return m_filter.GetValue().Third;
    }

    public void Inset(CssValue value)
    {
        KeyTuple tuple = m_filter.GetValue();
        if (object.Equals(tuple.Third, value))
        {
            return;
        }
        tuple.Third = value;
        m_filter = SingletonHolder4.GetInstance().Get(tuple);
    }

    public CssValue Reach()
    {
        return m_filter.GetValue().Fourth;
    }

    public void Reach(CssValue value)
    {
        KeyTuple tuple = m_filter.GetValue();
        if (object.Equals(tuple.Fourth, value))
        {
            return;
        }
        tuple.Fourth = value;
        m_filter = SingletonHolder4.GetInstance().Get(tuple);
    }

    public float? Opacity()
    {
        return m_bounds.GetValue().GetOffset();
    }

    /// <summary>
    /// object.Equals on nullable floats treats two nulls as equal and a null against a number as
    /// different, so clearing or setting an offset always rebuilds m_bounds.
    /// </summary>
    public void Opacity(float? value)
    {
        BoundsState state = m_bounds.GetValue();
        if (object.Equals(state.GetOffset(), value))
        {
            return;
        }
        state.SetOffset(value);
        m_bounds = XgmInstanceHolder.GetInstance().Get(state);
    }

    public CssStyleDeclaration Shadow()
    {
        return m_bounds.GetValue().Start;
    }

    public void Shadow(CssStyleDeclaration value)
    {
        BoundsState state = m_bounds.GetValue();
        if (object.Equals(state.Start, value))
        {
            return;
        }
        state.Start = value;
        m_bounds = XgmInstanceHolder.GetInstance().Get(state);
    }

    public CssStyleDeclaration Outline()
    {
        return m_bounds.GetValue().End;
    }

    public void Outline(CssStyleDeclaration value)
    {
        BoundsState state = m_bounds.GetValue();
        if (object.Equals(state.End, value))
        {
            return;
        }
        state.End = value;
        m_bounds = XgmInstanceHolder.GetInstance().Get(state);
    }

    public System.Drawing.RectangleF? Bounds()
    {
        return m_bounds.GetValue().GetBounds();
    }

    /// <summary>
    /// Bounds follows the same nullable rule as Opacity, but goes through GetBounds and SetBounds.
    /// </summary>
    public void Bounds(System.Drawing.RectangleF? value)
    {
        BoundsState state = m_bounds.GetValue();
        if (object.Equals(state.GetBounds(), value))
        {
            return;
        }
        state.SetBounds(value);
        m_bounds = XgmInstanceHolder.GetInstance().Get(state);
    }

    public IPropertySet Owner()
    {
        return m_bounds.GetValue().Header;
    }

    /// <summary>
    /// Owner, Parent and Root are stored inside the cached bounds state, not in m_target, so
    /// ChildList never updates them.
    /// </summary>
    public void Owner(IPropertySet value)
    {
        BoundsState state = m_bounds.GetValue();
        if (object.Equals(state.Header, value))
        {
            return;
        }
        state.Header = value;
        m_bounds = XgmInstanceHolder.GetInstance().Get(state);
    }

    public IPropertySet Parent()
    {
        return m_bounds.GetValue().Footer;
    }

    public void Parent(IPropertySet value)
    {
        BoundsState state = m_bounds.GetValue();
        if (object.Equals(state.Footer, value))
        {
            return;
        }
        state.Footer = value;
        m_bounds = XgmInstanceHolder.GetInstance().Get(state);
    }

    public Tuple<float, float> Velocity()
    {
        return m_bounds.GetValue().Margin;
    }

    public void Velocity(Tuple<float, float> value)
    {
        BoundsState state = m_bounds.GetValue();
        if (object.Equals(state.Margin, value))
        {
            return;
        }
        state.Margin = value;
        m_bounds = XgmInstanceHolder.GetInstance().Get(state);
    }

    public IPropertySet Root()
    {
        return m_bounds.GetValue().Border;
    }

    public void Root(IPropertySet value)
    {
        BoundsState state = m_bounds.GetValue();
        if (object.Equals(state.Border, value))
        {
            return;
        }
        state.Border = value;
        m_bounds = XgmInstanceHolder.GetInstance().Get(state);
    }

    /// <summary>
    /// Both items of the tuple come from the style's GetLabel.
    /// </summary>
    public virtual Tuple<string, string> Label()
    {
        string first = Style().GetLabel();
        return new Tuple<string, string>(first, Style().GetLabel());
    }

    public Dictionary<string, List<int>> Groups()
    {
        return m_groups;
    }

    public void Groups(Dictionary<string, List<int>> value)
    {
        m_groups = value;
    }

    public StyleKeys Vector2Value()
    {
        return m_styleKeys;
    }

    public void Vector2Value(StyleKeys value)
    {
        m_styleKeys = value;
    }

    public IPropertySet Target()
    {
        return m_target;
    }

    public void Target(IPropertySet value)
    {
        m_target = value;
    }

    /// <summary>
    /// Moves this node and every child, with no children skipped.
    /// </summary>
    protected virtual void Translate4(float deltaX, float deltaY)
    {
        Translate2(deltaX, deltaY, false, false);
    }

    /// <summary>
    /// Skips positioned children but not inline-table children.
    /// </summary>
    protected virtual void Translate3(float deltaX, float deltaY, bool skipPositioned)
    {
        Translate2(deltaX, deltaY, skipPositioned, false);
    }

    /// <summary>
    /// Adds the deltas to Horizontal and Vertical, then passes the same deltas and flags to each
    /// child's Translate. Children skipped because of a flag are not moved, and neither are their
    /// descendants.
    /// </summary>
    protected virtual void Translate2(float deltaX, float deltaY, bool skipPositioned, bool skipInlineTables)
    {
        // A zero move in both axes returns before any child is visited.
        if (deltaX == 0f && deltaY == 0f)
        {
            return;
        }
        Horizontal(Horizontal() + (CssValue)deltaX);
        Vertical(Vertical() + (CssValue)deltaY);
        foreach (IPropertySet child in Children())
        {
            // With skipPositioned set, children whose IsEnabled is true keep their place.
            if (!skipPositioned || !child.IsEnabled())
            {
                // With skipInlineTables set, children whose display kind is InlineTable keep their
                // place.
                if (!skipInlineTables || child.Style().GetDisplayKind() != DisplayKind.InlineTable)
                {
                    child.Translate(deltaX, deltaY, skipPositioned, skipInlineTables);
                }
            }
        }
    }

    /// <summary>
    /// Passes zero deltas, so the early return in Translate2 makes this call change nothing.
    /// </summary>
    public void Translate()
    {
        Translate(0f, 0f, false, false);
    }

    public void Translate(float deltaX)
    {
        Translate(deltaX, 0f, false, false);
    }

    public void Translate(float deltaX, float deltaY)
    {
        Translate(deltaX, deltaY, false, false);
    }

    public void Translate(float deltaX, float deltaY, bool skipPositioned)
    {
        Translate(deltaX, deltaY, skipPositioned, false);
    }

    /// <summary>
    /// Every public overload ends here; subclasses change translation behaviour by overriding
    /// Translate2.
    /// </summary>
    public void Translate(float deltaX, float deltaY, bool skipPositioned, bool skipInlineTables)
    {
        Translate2(deltaX, deltaY, skipPositioned, skipInlineTables);
    }

    /// <summary>
    /// Positioned nodes are never selected. For the rest, the result is true unless the display
    /// kind is Inline or InlineTable.
    /// </summary>
    public bool IsSelected()
    {
        if (IsEnabled())
        {
            return false;
        }
        return !IsSplit();
    }

    public virtual bool IsPaused()
    {
        return false;
    }

    public virtual bool IsFloating()
    {
        return false;
    }

    public virtual bool IsPinned()
    {
        return false;
    }

    /// <summary>
    /// Uses the stored primary value unless it is zero. For left-to-right or right-to-left
    /// direction the fallback is Front, for any other direction it is Host.
    /// </summary>
    public CssValue ResolveForward()
    {
        CssValue value = m_mode.GetValue().Primary;
        if (value.IsZero())
        {
            if (Style().GetDirection() == DirectionKind.LeftToRight || Style().GetDirection() == DirectionKind.RightToLeft)
            {
                value = Front();
            }
            else
            {
                value = Host();
            }
        }
        return value;
    }

    /// <summary>
    /// There is no equality check here, so every call re-obtains m_mode from the holder.
    /// </summary>
    public void ResolveForward(CssValue value)
    {
        KeyPair pair = m_mode.GetValue();
        pair.Primary = value;
        m_mode = SingletonHolder.GetInstance().Get(pair);
    }

    /// <summary>
    /// Mirrors ResolveForward with the secondary value: left-to-right or right-to-left falls back
    /// to Host, any other direction to Front.
    /// </summary>
    public CssValue ResolveReverse()
    {
        CssValue value = m_mode.GetValue().Secondary;
        if (value.IsZero())
        {
            if (Style().GetDirection() == DirectionKind.LeftToRight || Style().GetDirection() == DirectionKind.RightToLeft)
            {
                value = Host();
            }
            else
            {
                value = Front();
            }
        }
        return value;
    }

    public void ResolveReverse(CssValue value)
    {
        KeyPair pair = m_mode.GetValue();
        pair.Secondary = value;
        m_mode = SingletonHolder.GetInstance().Get(pair);
    }

    /// <summary>
    /// Returns a new empty array on each call.
    /// </summary>
    public virtual Type[] Types()
    {
        return new Type[0];
    }

    /// <summary>
    /// MemberwiseClone copies every field reference. The style and style keys are then replaced by
    /// copies, and each cached group is re-obtained from its holder for the same value. The clone
    /// still refers to the same child list, m_parts, m_groups and m_target as this node.
    /// </summary>
    public IPropertySet Next()
    {
        ElementNode5 clone = (ElementNode5)MemberwiseClone();
        clone.Style(Style().Clone());
        clone.Vector2Value(Vector2Value().Copy());
        clone.m_tint = JuoSingleton.GetInstance().Get(m_tint.GetValue());
        clone.m_scale = SharedInstanceHolder.GetInstance().Get(m_scale.GetValue());
        clone.m_layer = SharedInstanceProvider2.GetInstance().Get(m_layer.GetValue());
        clone.m_filter = SingletonHolder4.GetInstance().Get(m_filter.GetValue());
        clone.m_bounds = XgmInstanceHolder.GetInstance().Get(m_bounds.GetValue());
        clone.m_mode = SingletonHolder.GetInstance().Get(m_mode.GetValue());
        return clone;
    }

    /// <summary>
    /// m_extent is assigned directly instead of through Extent(value). That setter would call
    /// SetOwner(null) on the list the clone shares with this node and so clear Target on this
    /// node's children. SetOwner(clone) then points the new list's children at the clone.
    /// </summary>
    protected IPropertySet CloneWithChildList(ChildList children)
    {
        ElementNode5 clone = (ElementNode5)Next();
        clone.m_extent = children;
        clone.m_extent.SetOwner(clone);
        return clone;
    }

    /// <summary>
    /// Resets the leading and/or trailing edge, with the side chosen by alignment. Example: first
    /// and last both true with default alignment resets the left edge, then the right edge.
    /// </summary>
    private void ResetEdges(bool first, bool last)
    {
        // The style is replaced by a clone only when an edge will be reset, so the SetCursor calls
        // below change that clone and not the NodeOptions object held before.
        if (first | last)
        {
            Style(Style().Clone());
        }
        bool isDefaultAlignment = Style().GetAlignment() == default(Alignment7);
        if (first)
        {
            if (isDefaultAlignment)
            {
                ResetLeftEdge();
            }
            else
            {
                ResetRightEdge();
            }
        }
        // With non-default alignment the last edge maps to the left side, and the method returns
        // right after that reset.
        if (last)
        {
            if (!isDefaultAlignment)
            {
                ResetLeftEdge();
                return;
            }
            ResetRightEdge();
        }
    }

    /// <summary>
    /// Builds a new Cursor3 from the current one. Its stroke and text brushes get their left side
    /// set to Initial, and its font set's fill brush gets its offset set to Initial. The new cursor
    /// is stored on the style. Acceleration is then reset to Initial and Span and Size to zero.
    /// </summary>
    private void ResetLeftEdge()
    {
        NodeOptions style = Style();
        Cursor3 updated = new Cursor3(Style().GetCursor());
        Cursor3 current = Style().GetCursor();
        RectangleQuad stroke = new RectangleQuad(current.GetStrokeBrush());
        stroke.SetLeft(CssValue.Initial);
        updated.SetStrokeBrush(stroke);
        current = Style().GetCursor();
        RectangleQuad text = new RectangleQuad(current.GetTextBrush());
        text.SetLeft(CssValue.Initial);
        updated.SetTextBrush(text);
        current = Style().GetCursor();
        ShapeStyle2 fontSet = new ShapeStyle2(current.GetFontSet());
        current = Style().GetCursor();
        ColorOffsetStyle fill = new ColorOffsetStyle(current.GetFontSet().GetFillBrush());
        fill.SetOffset(CssValue.Initial);
        fontSet.SetFillBrush(fill);
        updated.SetFontSet(fontSet);
        style.SetCursor(updated);
        Acceleration(CssValue.Initial);
        Span((CssValue)0);
        Size((CssValue)0);
    }

    /// <summary>
    /// Mirror of ResetLeftEdge for the right side. It resets the right sides of the stroke and text
    /// brushes and the font set's stroke brush offset, then sets Friction to Initial and Cursor and
    /// Rotation to zero.
    /// </summary>
    private void ResetRightEdge()
    {
        NodeOptions style = Style();
        Cursor3 updated = new Cursor3(Style().GetCursor());
        Cursor3 current = Style().GetCursor();
        RectangleQuad stroke = new RectangleQuad(current.GetStrokeBrush());
        stroke.SetRight(CssValue.Initial);
        updated.SetStrokeBrush(stroke);
        current = Style().GetCursor();
        RectangleQuad text = new RectangleQuad(current.GetTextBrush());
        text.SetRight(CssValue.Initial);
        updated.SetTextBrush(text);
        current = Style().GetCursor();
        ShapeStyle2 fontSet = new ShapeStyle2(current.GetFontSet());
        current = Style().GetCursor();
        ColorOffsetStyle strokeStyle = new ColorOffsetStyle(current.GetFontSet().GetStrokeBrush());
        strokeStyle.SetOffset(CssValue.Initial);
        fontSet.SetStrokeBrush(strokeStyle);
        updated.SetFontSet(fontSet);
        style.SetCursor(updated);
        Friction(CssValue.Initial);
        Cursor((CssValue)0);
        Rotation((CssValue)0);
    }

    /// <summary>
    /// Scales Skew, Rotation, Origin and Size before passing them on. Example: Skew 4 with scale
    /// 0.5 passes 2 as the first argument.
    /// </summary>
    public BoundingBox Transform(float scale)
    {
        return Transform((CssValue)((float)Skew() * scale), (CssValue)((float)Rotation() * scale), (CssValue)((float)Origin() * scale), (CssValue)((float)Size() * scale));
    }

    /// <summary>
    /// Passes the four values unscaled, matching Transform(1f).
    /// </summary>
    public BoundingBox Inverse()
    {
        return Transform((CssValue)(float)Skew(), (CssValue)(float)Rotation(), (CssValue)(float)Origin(), (CssValue)(float)Size());
    }

    /// <summary>
    /// All four arguments are zero.
    /// </summary>
    public BoundingBox Transform()
    {
        return Transform((CssValue)0, (CssValue)0, (CssValue)0, (CssValue)0);
    }

    /// <summary>
    /// Each argument adds a second value to its base: Skew plus Ratio, Rotation plus Cursor, Origin
    /// plus Step, Size plus Span.
    /// </summary>
    public BoundingBox OuterTransform()
    {
        return Transform(Skew() + Ratio(), Rotation() + Cursor(), Origin() + Step(), Size() + Span());
    }

    /// <summary>
    /// Disposes the style and the two declarations held in m_bounds, then sets each to null.
    /// Clearing Shadow and Outline goes through their setters and re-obtains m_bounds.
    /// </summary>
    public void Dispose()
    {
        // Because each disposed object is set to null, a repeated Dispose call skips it.
        if (Style() != null)
        {
            Style().Dispose();
            Style(null);
        }
        if (Shadow() != null)
        {
            Shadow().Dispose();
            Shadow(null);
        }
        if (Outline() != null)
        {
            Outline().Dispose();
            Outline(null);
        }
    }

    /// <summary>
    /// Formats Font's kind name and Name with a format string from StringDecoder2.
    /// </summary>
    public override string ToString()
    {
        string format = StringDecoder2.GetString(1580289442);
        string kindName = KindLookup.GetKindName(Font());
        return string.Format(format, kindName, Name());
    }

    /// <summary>
    /// Flag set with eight named flags whose indices come from one shared name list; the
    /// constructor seeds each node with an instance.
    /// </summary>
    internal sealed class StyleKeys : FlagSet5
    {
        public static readonly int Flag0;
        public static readonly int Flag1;
        public static readonly int Flag2;
        public static readonly int Flag3;
        public static readonly int Flag4;
        public static readonly int Flag5;
        public static readonly int Flag6;
        public static readonly int Flag7;
        private static readonly FlagSet5.FlagNameList Names;

        /// <summary>
        /// Each AddName call registers a name and returns the index kept in the matching Flag
        /// field, so the registration order fixes each flag's index.
        /// </summary>
        static StyleKeys()
        {
            FlagSet5.FlagNameList names = new FlagSet5.FlagNameList();
            Flag0 = names.AddName(StringDecoder2.GetString(1580286632));
            Flag1 = names.AddName(StringDecoder2.GetString(1580286640));
            Flag2 = names.AddName(StringDecoder2.GetString(1580289371));
            Flag3 = names.AddName(StringDecoder2.GetString(1580289403));
            Flag4 = names.AddName(StringDecoder2.GetString(1580289302));
            Flag5 = names.AddName(StringDecoder2.GetString(1580289314));
            Flag6 = names.AddName(StringDecoder2.GetString(1580289483));
            Flag7 = names.AddName(StringDecoder2.GetString(1580289529));
            // The fully built list is published in a single atomic exchange.
            System.Threading.Interlocked.Exchange(ref Names, names);
        }

        protected override FlagSet5.FlagNameList GetNameList()
        {
            return Names;
        }

        /// <summary>
        /// Returns a new StyleKeys with its flag state copied by CopyFrom, so a clone from Next no
        /// longer shares flags with the original.
        /// </summary>
        public StyleKeys Copy()
        {
            StyleKeys copy = new StyleKeys();
            copy.CopyFrom(this);
            return copy;
        }
    }

    /// <summary>
    /// Every item in the list has Target set to the current owner, and items removed through this
    /// class get Target null. Null items are refused with an ArgumentException.
    /// </summary>
    internal sealed class ChildList : IList<IPropertySet>
    {
        private readonly List<IPropertySet> m_items;
        private IPropertySet m_owner;

        /// <summary>
        /// All items are copied into the new list before the loop, so a null item throws after
        /// earlier items have already had Target set.
        /// </summary>
        public ChildList(IEnumerable<IPropertySet> items, IPropertySet owner)
        {
            m_items = new List<IPropertySet>(items);
            m_owner = owner;
            foreach (IPropertySet item in m_items)
            {
                if (item == null)
                {
                    throw new ArgumentException(StringDecoder2.GetString(1580289411));
                }
                item.Target(owner);
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor so the item list exists before the owner is
        /// stored.
        /// </summary>
        public ChildList(IPropertySet owner) : this()
        {
            m_owner = owner;
        }

        /// <summary>
        /// The owner stays null, so items added before SetOwner get a null Target.
        /// </summary>
        public ChildList()
        {
            m_items = new List<IPropertySet>();
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// The new list holds the same items and sets their Target to this list's owner again; the
        /// items remain in this list as well.
        /// </summary>
        public ChildList Slice(int index, int count)
        {
            return new ChildList(m_items.GetRange(index, count), m_owner);
        }

        /// <summary>
        /// GetRange checks the range before any Target is cleared, so an invalid range throws with
        /// nothing changed.
        /// </summary>
        public void RemoveRangeDetached(int index, int count)
        {
            foreach (IPropertySet item in m_items.GetRange(index, count))
            {
                item.Target(null);
            }
            m_items.RemoveRange(index, count);
        }

        /// <summary>
        /// Items are attached and added one at a time, so a null item throws after the earlier ones
        /// have already been added.
        /// </summary>
        public void AddRangeAttached(IEnumerable<IPropertySet> items)
        {
            foreach (IPropertySet item in items)
            {
                if (item == null)
                {
                    throw new ArgumentException(StringDecoder2.GetString(1580289411));
                }
                item.Target(m_owner);
                m_items.Add(item);
            }
        }

        /// <summary>
        /// Passing null detaches every item by setting its Target to null.
        /// </summary>
        public void SetOwner(IPropertySet owner)
        {
            m_owner = owner;
            foreach (IPropertySet item in m_items)
            {
                item.Target(m_owner);
            }
        }

        public void Add(IPropertySet item)
        {
            if (item == null)
            {
                throw new ArgumentException(StringDecoder2.GetString(1580289411));
            }
            m_items.Add(item);
            item.Target(m_owner);
        }

        /// <summary>
        /// Every item's Target is cleared before the list is emptied.
        /// </summary>
        public void Clear()
        {
            foreach (IPropertySet item in m_items)
            {
                item.Target(null);
            }
            m_items.Clear();
        }

        public bool Contains(IPropertySet item)
        {
            return m_items.Contains(item);
        }

        public void CopyTo(IPropertySet[] array, int arrayIndex)
        {
            m_items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// List.Remove removes only the first match, and Target is cleared only when an item was
        /// actually found.
        /// </summary>
        public bool Remove(IPropertySet item)
        {
            if (!m_items.Remove(item))
            {
                return false;
            }
            item.Target(null);
            return true;
        }

        public IEnumerator<IPropertySet> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        /// <summary>
        /// Returns the inner List instance itself, not a copy.
        /// </summary>
        public IEnumerable<IPropertySet> AsList()
        {
            return m_items;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int IndexOf(IPropertySet item)
        {
            return m_items.IndexOf(item);
        }

        /// <summary>
        /// The item's Target is set before List.Insert checks the index.
        /// </summary>
        public void Insert(int index, IPropertySet item)
        {
            if (item == null)
            {
                throw new ArgumentException(StringDecoder2.GetString(1580289411));
            }
            item.Target(m_owner);
            m_items.Insert(index, item);
        }

        /// <summary>
        /// The indexer read throws on an invalid index before any Target or list change.
        /// </summary>
        public void RemoveAt(int index)
        {
            m_items[index].Target(null);
            m_items.RemoveAt(index);
        }

        public IPropertySet this[int index]
        {
            get
            {
                return m_items[index];
            }
            // Replacing an item detaches the old one and attaches the new one.
            set
            {
                // Null is refused before the old item is detached, so a failed assignment leaves
                // the slot and both Targets unchanged.
                if (value == null)
                {
                    throw new ArgumentException(StringDecoder2.GetString(1580289411));
                }
                m_items[index].Target(null);
                value.Target(m_owner);
                m_items[index] = value;
            }
        }
    }
}
