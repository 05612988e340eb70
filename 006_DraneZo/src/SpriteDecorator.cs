/*
 * Wraps one IPropertySet element and passes nearly every property read and write straight to it,
 * so the wrapper can stand in wherever that element is expected. On top of that it keeps its own
 * state: an optional group of indexed targets, two stored target references and a pending target.
 * Translate is the main behavior it changes. A group decorator passes the offsets to each member,
 * and a split element has its Horizontal and Vertical values shifted directly; any other element
 * is asked to move itself. ResolveForward and ResolveReverse fall back to Front or Host when the
 * inner value is zero, choosing by the style's direction, and Dispose releases the wrapped
 * element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

internal class SpriteDecorator : IPropertySet, IDisposable
{
    /// <summary>
    /// Held only by this wrapper through GetPrimaryTarget and SetPrimaryTarget; it is not forwarded
    /// to inner and is separate from inner's Target().
    /// </summary>
    private IPropertySet primaryTarget;

    /// <summary>
    /// Like primaryTarget, it is stored here only and never passed to the inner element.
    /// </summary>
    private IPropertySet secondaryTarget;

    /// <summary>
    /// The wrapped element that receives every forwarded call. It can be swapped through SetInner,
    /// and Dispose releases whichever element is held at that moment.
    /// </summary>
    private IPropertySet inner;

    /// <summary>
    /// When true, Translate moves the entries in targets and not the inner element. It starts
    /// false, so a decorator built by the constructor alone acts on inner.
    /// </summary>
    private bool isGroup = false;

    public bool Consumed = false;

    /// <summary>
    /// Index and element pairs used by Translate when isGroup is set. Translate reads only Item2,
    /// and the list stays null until Create or AssignTargets supplies one.
    /// </summary>
    private List<Tuple<int, IPropertySet>> targets;

    /// <summary>
    /// When non-null, ApplyPendingTarget writes this into the inner element's Target before
    /// returning inner.
    /// </summary>
    private IPropertySet pendingTarget;

    /// <summary>
    /// Sets only the wrapped element, leaving the group flag false and targets null; SetGroup(true)
    /// on such an instance needs a targets list as well, or Translate would iterate null.
    /// </summary>
    public SpriteDecorator(IPropertySet element)
    {
        inner = element;
    }

    /// <summary>
    /// Builds a one-member group whose sole target is the wrapped element itself. Translate then
    /// reaches that element through the group loop, not through the split or plain path.
    /// </summary>
    public static SpriteDecorator Create(IPropertySet element, int index)
    {
        SpriteDecorator decorator = new SpriteDecorator(element);
        // The flag and the list are set together here, so Translate never sees a group with a null
        // list from this path.
        decorator.SetGroup(true);
        decorator.SetTargets(new List<Tuple<int, IPropertySet>>());
        // For example, Create(e, 3) yields targets holding the single pair (3, e), and inner is
        // also e.
        decorator.GetTargets().Add(Tuple.Create(index, element));
        return decorator;
    }

    internal IPropertySet GetPrimaryTarget()
    {
        return primaryTarget;
    }

    internal void SetPrimaryTarget(IPropertySet target)
    {
        primaryTarget = target;
    }

    /// <summary>
    /// Like every paired getter and setter below, this pair only forwards to inner. Reads and
    /// writes therefore land on the wrapped element, and a SetInner call redirects all of them at
    /// once.
    /// </summary>
    [SpecialName]
    public ElementNode5.StyleKeys Vector2Value()
    {
        return inner.Vector2Value();
    }

    [SpecialName]
    public void Vector2Value(ElementNode5.StyleKeys value)
    {
        inner.Vector2Value(value);
    }

    /// <summary>
    /// ApplyPendingTarget writes through the same inner Target setter that this pair forwards to.
    /// </summary>
    [SpecialName]
    public IPropertySet Target()
    {
        return inner.Target();
    }

    [SpecialName]
    public void Target(IPropertySet target)
    {
        inner.Target(target);
    }

    internal IPropertySet GetSecondaryTarget()
    {
        return secondaryTarget;
    }

    internal void SetSecondaryTarget(IPropertySet target)
    {
        secondaryTarget = target;
    }

    /// <summary>
    /// Returns the inner element's children as given; the wrapper adds no decorators around them.
    /// </summary>
    public IEnumerable<IPropertySet> Children()
    {
        return inner.Children();
    }

    /// <summary>
    /// Replaces the wrapped element without disposing the old one; only the element held when
    /// Dispose runs is disposed by this class.
    /// </summary>
    public void SetInner(IPropertySet element)
    {
        inner = element;
    }

    /// <summary>
    /// Read by Translate before anything else, so a group decorator never takes the split or plain
    /// path.
    /// </summary>
    internal bool IsGroup()
    {
        return isGroup;
    }

    internal void SetGroup(bool value)
    {
        isGroup = value;
    }

    [SpecialName]
    public RectangleF? Bounds()
    {
        return inner.Bounds();
    }

    [SpecialName]
    public void Bounds(RectangleF? value)
    {
        inner.Bounds(value);
    }

    /// <summary>
    /// Casts inner to IContentWriter, so an inner element that does not implement that interface
    /// makes this call throw InvalidCastException.
    /// </summary>
    public IEnumerable<Tuple<TreeNode7, IPropertySet>> GetTaggedTargets(TreeNode7 node)
    {
        return ((IContentWriter)inner).GetTaggedTargets(node);
    }

    [SpecialName]
    public ValueRecord3 Tint()
    {
        return inner.Tint();
    }

    [SpecialName]
    public void Tint(ValueRecord3 value)
    {
        inner.Tint(value);
    }

    [SpecialName]
    public ShapeBounds Scale()
    {
        return inner.Scale();
    }

    [SpecialName]
    public void Scale(ShapeBounds value)
    {
        inner.Scale(value);
    }

    [SpecialName]
    public RenderKey Layer()
    {
        return inner.Layer();
    }

    [SpecialName]
    public void Layer(RenderKey value)
    {
        inner.Layer(value);
    }

    [SpecialName]
    public KeyPair Mode()
    {
        return inner.Mode();
    }

    [SpecialName]
    public void Mode(KeyPair value)
    {
        inner.Mode(value);
    }

    [SpecialName]
    public KeyTuple Filter()
    {
        return inner.Filter();
    }

    [SpecialName]
    public void Filter(KeyTuple value)
    {
        inner.Filter(value);
    }

    [SpecialName]
    public CssValue Origin()
    {
        return inner.Origin();
    }

    [SpecialName]
    public void Origin(CssValue value)
    {
        inner.Origin(value);
    }

    [SpecialName]
    public bool IsVisible()
    {
        return inner.IsVisible();
    }

    [SpecialName]
    public void IsVisible(bool value)
    {
        inner.IsVisible(value);
    }

    [SpecialName]
    public CssValue Pivot()
    {
        return inner.Pivot();
    }

    [SpecialName]
    public CssValue Offset()
    {
        return inner.Offset();
    }

    [SpecialName]
    public CssValue Size()
    {
        return inner.Size();
    }

    [SpecialName]
    public void Size(CssValue value)
    {
        inner.Size(value);
    }

    [SpecialName]
    public CssValue Rotation()
    {
        return inner.Rotation();
    }

    [SpecialName]
    public void Rotation(CssValue value)
    {
        inner.Rotation(value);
    }

    [SpecialName]
    public CssValue Skew()
    {
        return inner.Skew();
    }

    [SpecialName]
    public void Skew(CssValue value)
    {
        inner.Skew(value);
    }

    [SpecialName]
    public CssValue Stretch()
    {
        return inner.Stretch();
    }

    [SpecialName]
    public CssValue Margin()
    {
        return inner.Margin();
    }

    [SpecialName]
    public CssValue Padding()
    {
        return inner.Padding();
    }

    [SpecialName]
    public void Padding(CssValue value)
    {
        inner.Padding(value);
    }

    [SpecialName]
    public ElementNode5.ChildList Extent()
    {
        return inner.Extent();
    }

    [SpecialName]
    public void Extent(ElementNode5.ChildList value)
    {
        inner.Extent(value);
    }

    [SpecialName]
    public IList<IPropertySet> Parts()
    {
        return inner.Parts();
    }

    [SpecialName]
    public void Parts(IList<IPropertySet> value)
    {
        inner.Parts(value);
    }

    [SpecialName]
    public CssValue Anchor()
    {
        return inner.Anchor();
    }

    [SpecialName]
    public void Anchor(CssValue value)
    {
        inner.Anchor(value);
    }

    [SpecialName]
    public CssValue Delta()
    {
        return inner.Delta();
    }

    [SpecialName]
    public CssValue Gap()
    {
        return inner.Gap();
    }

    [SpecialName]
    public CssStyleDeclaration Shadow()
    {
        return inner.Shadow();
    }

    [SpecialName]
    public void Shadow(CssStyleDeclaration value)
    {
        inner.Shadow(value);
    }

    [SpecialName]
    public CssStyleDeclaration Outline()
    {
        return inner.Outline();
    }

    [SpecialName]
    public void Outline(CssStyleDeclaration value)
    {
        inner.Outline(value);
    }

    [SpecialName]
    public Tuple<float, float> Velocity()
    {
        return inner.Velocity();
    }

    [SpecialName]
    public void Velocity(Tuple<float, float> value)
    {
        inner.Velocity(value);
    }

    [SpecialName]
    public CssValue Host()
    {
        return inner.Host();
    }

    [SpecialName]
    public void Host(CssValue value)
    {
        inner.Host(value);
    }

    [SpecialName]
    public int Index()
    {
        return inner.Index();
    }

    [SpecialName]
    public void Index(int value)
    {
        inner.Index(value);
    }

    [SpecialName]
    public bool IsLocked()
    {
        return inner.IsLocked();
    }

    [SpecialName]
    public void IsLocked(bool value)
    {
        inner.IsLocked(value);
    }

    [SpecialName]
    public bool IsEnabled()
    {
        return inner.IsEnabled();
    }

    [SpecialName]
    public bool IsSelected()
    {
        return inner.IsSelected();
    }

    [SpecialName]
    public bool IsFocused()
    {
        return inner.IsFocused();
    }

    [SpecialName]
    public void IsFocused(bool value)
    {
        inner.IsFocused(value);
    }

    /// <summary>
    /// Translate checks this flag on non-group decorators to decide whether to shift Horizontal and
    /// Vertical directly or call inner.Translate.
    /// </summary>
    [SpecialName]
    public bool IsSplit()
    {
        return inner.IsSplit();
    }

    [SpecialName]
    public bool IsClipped()
    {
        return inner.IsClipped();
    }

    [SpecialName]
    public bool IsAnimated()
    {
        return inner.IsAnimated();
    }

    [SpecialName]
    public bool IsHidden()
    {
        return inner.IsHidden();
    }

    [SpecialName]
    public void IsHidden(bool value)
    {
        inner.IsHidden(value);
    }

    [SpecialName]
    public bool IsDirty()
    {
        return inner.IsDirty();
    }

    [SpecialName]
    public void IsDirty(bool value)
    {
        inner.IsDirty(value);
    }

    [SpecialName]
    public bool IsCached()
    {
        return inner.IsCached();
    }

    [SpecialName]
    public void IsCached(bool value)
    {
        inner.IsCached(value);
    }

    [SpecialName]
    public bool IsReversed()
    {
        return inner.IsReversed();
    }

    [SpecialName]
    public bool IsFlipped()
    {
        return inner.IsFlipped();
    }

    [SpecialName]
    public bool IsSticky()
    {
        return inner.IsSticky();
    }

    [SpecialName]
    public void IsSticky(bool value)
    {
        inner.IsSticky(value);
    }

    [SpecialName]
    public bool IsPinned()
    {
        return inner.IsPinned();
    }

    [SpecialName]
    public bool IsOpaque()
    {
        return inner.IsOpaque();
    }

    [SpecialName]
    public bool IsLooping()
    {
        return inner.IsLooping();
    }

    [SpecialName]
    public void IsLooping(bool value)
    {
        inner.IsLooping(value);
    }

    [SpecialName]
    public bool IsPaused()
    {
        return inner.IsPaused();
    }

    [SpecialName]
    public bool IsMuted()
    {
        return inner.IsMuted();
    }

    [SpecialName]
    public void IsMuted(bool value)
    {
        inner.IsMuted(value);
    }

    [SpecialName]
    public CssValue Center()
    {
        return inner.Center();
    }

    [SpecialName]
    public void Center(CssValue value)
    {
        inner.Center(value);
    }

    [SpecialName]
    public CssValue Depth()
    {
        return inner.Depth();
    }

    [SpecialName]
    public void Depth(CssValue value)
    {
        inner.Depth(value);
    }

    [SpecialName]
    public CssValue Velocity2()
    {
        return inner.Velocity2();
    }

    [SpecialName]
    public CssValue Acceleration()
    {
        return inner.Acceleration();
    }

    [SpecialName]
    public void Acceleration(CssValue value)
    {
        inner.Acceleration(value);
    }

    [SpecialName]
    public CssValue Friction()
    {
        return inner.Friction();
    }

    [SpecialName]
    public void Friction(CssValue value)
    {
        inner.Friction(value);
    }

    [SpecialName]
    public CssValue Mass()
    {
        return inner.Mass();
    }

    [SpecialName]
    public void Mass(CssValue value)
    {
        inner.Mass(value);
    }

    [SpecialName]
    public CssValue Weight()
    {
        return inner.Weight();
    }

    [SpecialName]
    public CssValue Reach()
    {
        return inner.Reach();
    }

    [SpecialName]
    public void Reach(CssValue value)
    {
        inner.Reach(value);
    }

    [SpecialName]
    public CssValue Spacing()
    {
        return inner.Spacing();
    }

    [SpecialName]
    public void Spacing(CssValue value)
    {
        inner.Spacing(value);
    }

    [SpecialName]
    public CssValue Inset()
    {
        return inner.Inset();
    }

    [SpecialName]
    public void Inset(CssValue value)
    {
        inner.Inset(value);
    }

    [SpecialName]
    public CssValue Limit()
    {
        return inner.Limit();
    }

    [SpecialName]
    public void Limit(CssValue value)
    {
        inner.Limit(value);
    }

    [SpecialName]
    public CssValue Step()
    {
        return inner.Step();
    }

    [SpecialName]
    public void Step(CssValue value)
    {
        inner.Step(value);
    }

    [SpecialName]
    public CssValue Baseline()
    {
        return inner.Baseline();
    }

    [SpecialName]
    public CssValue Ceiling()
    {
        return inner.Ceiling();
    }

    [SpecialName]
    public CssValue Floor()
    {
        return inner.Floor();
    }

    [SpecialName]
    public CssValue Span()
    {
        return inner.Span();
    }

    [SpecialName]
    public void Span(CssValue value)
    {
        inner.Span(value);
    }

    [SpecialName]
    public CssValue Cursor()
    {
        return inner.Cursor();
    }

    [SpecialName]
    public void Cursor(CssValue value)
    {
        inner.Cursor(value);
    }

    [SpecialName]
    public CssValue Ratio()
    {
        return inner.Ratio();
    }

    [SpecialName]
    public void Ratio(CssValue value)
    {
        inner.Ratio(value);
    }

    [SpecialName]
    public CssValue Leading()
    {
        return inner.Leading();
    }

    [SpecialName]
    public Tuple<string, string> Label()
    {
        return inner.Label();
    }

    /// <summary>
    /// Split-mode Translate reads and rewrites this value, adding dx to it.
    /// </summary>
    [SpecialName]
    public CssValue Horizontal()
    {
        return inner.Horizontal();
    }

    [SpecialName]
    public void Horizontal(CssValue value)
    {
        inner.Horizontal(value);
    }

    /// <summary>
    /// Split-mode Translate adds dy to this value in the same way that dx goes into Horizontal.
    /// </summary>
    [SpecialName]
    public CssValue Vertical()
    {
        return inner.Vertical();
    }

    [SpecialName]
    public void Vertical(CssValue value)
    {
        inner.Vertical(value);
    }

    [SpecialName]
    public TreeNode7 Color()
    {
        return inner.Color();
    }

    [SpecialName]
    public void Color(TreeNode7 value)
    {
        inner.Color(value);
    }

    [SpecialName]
    public CssValue Weight2()
    {
        return inner.Weight2();
    }

    [SpecialName]
    public void Weight2(CssValue value)
    {
        inner.Weight2(value);
    }

    /// <summary>
    /// Its GetDirection result picks which fallback ResolveForward and ResolveReverse use when the
    /// inner value is zero.
    /// </summary>
    [SpecialName]
    public NodeOptions Style()
    {
        return inner.Style();
    }

    [SpecialName]
    public void Style(NodeOptions value)
    {
        inner.Style(value);
    }

    [SpecialName]
    public string Name()
    {
        return inner.Name();
    }

    [SpecialName]
    public void Name(string value)
    {
        inner.Name(value);
    }

    [SpecialName]
    public CssValue Stride()
    {
        return inner.Stride();
    }

    [SpecialName]
    public void Stride(CssValue value)
    {
        inner.Stride(value);
    }

    [SpecialName]
    public bool IsAligned()
    {
        return inner.IsAligned();
    }

    [SpecialName]
    public void IsAligned(bool value)
    {
        inner.IsAligned(value);
    }

    [SpecialName]
    public OverflowMode Brush()
    {
        return inner.Brush();
    }

    [SpecialName]
    public void Brush(OverflowMode value)
    {
        inner.Brush(value);
    }

    [SpecialName]
    public OverflowMode Pen()
    {
        return inner.Pen();
    }

    [SpecialName]
    public void Pen(OverflowMode value)
    {
        inner.Pen(value);
    }

    /// <summary>
    /// Used as the zero-value fallback by ResolveForward for horizontal directions and by
    /// ResolveReverse for the other directions.
    /// </summary>
    [SpecialName]
    public CssValue Front()
    {
        return inner.Front();
    }

    [SpecialName]
    public void Front(CssValue value)
    {
        inner.Front(value);
    }

    [SpecialName]
    public NodeKind8 Font()
    {
        return inner.Font();
    }

    [SpecialName]
    public EndpointPair Image()
    {
        return inner.Image();
    }

    [SpecialName]
    public void Image(EndpointPair value)
    {
        inner.Image(value);
    }

    [SpecialName]
    public EndpointPair Icon()
    {
        return inner.Icon();
    }

    [SpecialName]
    public void Icon(EndpointPair value)
    {
        inner.Icon(value);
    }

    [SpecialName]
    public EndpointPair Texture()
    {
        return inner.Texture();
    }

    [SpecialName]
    public void Texture(EndpointPair value)
    {
        inner.Texture(value);
    }

    [SpecialName]
    public EndpointPair Sprite()
    {
        return inner.Sprite();
    }

    [SpecialName]
    public void Sprite(EndpointPair value)
    {
        inner.Sprite(value);
    }

    [SpecialName]
    public IOutlineNode Sheet()
    {
        return inner.Sheet();
    }

    [SpecialName]
    public void Sheet(IOutlineNode value)
    {
        inner.Sheet(value);
    }

    [SpecialName]
    public IPathBuilder4 Atlas()
    {
        return inner.Atlas();
    }

    [SpecialName]
    public void Atlas(IPathBuilder4 value)
    {
        inner.Atlas(value);
    }

    [SpecialName]
    public CssValue Clip()
    {
        return inner.Clip();
    }

    [SpecialName]
    public void Clip(CssValue value)
    {
        inner.Clip(value);
    }

    [SpecialName]
    public CssValue Crop()
    {
        return inner.Crop();
    }

    [SpecialName]
    public void Crop(CssValue value)
    {
        inner.Crop(value);
    }

    [SpecialName]
    public CssValue Fill()
    {
        return inner.Fill();
    }

    [SpecialName]
    public void Fill(CssValue value)
    {
        inner.Fill(value);
    }

    [SpecialName]
    public CssValue Border()
    {
        return inner.Border();
    }

    [SpecialName]
    public void Border(CssValue value)
    {
        inner.Border(value);
    }

    [SpecialName]
    public CssValue Corner()
    {
        return inner.Corner();
    }

    [SpecialName]
    public void Corner(CssValue value)
    {
        inner.Corner(value);
    }

    [SpecialName]
    public float? Opacity()
    {
        return inner.Opacity();
    }

    [SpecialName]
    public void Opacity(float? value)
    {
        inner.Opacity(value);
    }

    [SpecialName]
    public bool IsTransparent()
    {
        return inner.IsTransparent();
    }

    [SpecialName]
    public void IsTransparent(bool value)
    {
        inner.IsTransparent(value);
    }

    [SpecialName]
    public float Angle()
    {
        return inner.Angle();
    }

    [SpecialName]
    public void Angle(float value)
    {
        inner.Angle(value);
    }

    [SpecialName]
    public CssValue Weight3()
    {
        return inner.Weight3();
    }

    [SpecialName]
    public void Weight3(CssValue value)
    {
        inner.Weight3(value);
    }

    [SpecialName]
    public float Speed()
    {
        return inner.Speed();
    }

    [SpecialName]
    public void Speed(float value)
    {
        inner.Speed(value);
    }

    [SpecialName]
    public float Zoom()
    {
        return inner.Zoom();
    }

    [SpecialName]
    public void Zoom(float value)
    {
        inner.Zoom(value);
    }

    [SpecialName]
    public Dictionary<string, List<int>> Groups()
    {
        return inner.Groups();
    }

    [SpecialName]
    public void Groups(Dictionary<string, List<int>> value)
    {
        inner.Groups(value);
    }

    [SpecialName]
    public IPropertySet Owner()
    {
        return inner.Owner();
    }

    [SpecialName]
    public void Owner(IPropertySet value)
    {
        inner.Owner(value);
    }

    [SpecialName]
    public IPropertySet Parent()
    {
        return inner.Parent();
    }

    [SpecialName]
    public void Parent(IPropertySet value)
    {
        inner.Parent(value);
    }

    [SpecialName]
    public IPropertySet Root()
    {
        return inner.Root();
    }

    [SpecialName]
    public void Root(IPropertySet value)
    {
        inner.Root(value);
    }

    /// <summary>
    /// Returns the live list, so changes made by a caller appear in later Translate calls.
    /// </summary>
    internal List<Tuple<int, IPropertySet>> GetTargets()
    {
        return targets;
    }

    /// <summary>
    /// Private because only Create and AssignTargets set the list, and both also set the group
    /// flag.
    /// </summary>
    private void SetTargets(List<Tuple<int, IPropertySet>> value)
    {
        targets = value;
    }

    [SpecialName]
    public int Priority()
    {
        return inner.Priority();
    }

    [SpecialName]
    public void Priority(int value)
    {
        inner.Priority(value);
    }

    /// <summary>
    /// Returns the inner element's forward value unless it is zero, in which case it substitutes a
    /// value chosen by direction. The substitute is returned as is, even if it is zero too.
    /// </summary>
    [SpecialName]
    public CssValue ResolveForward()
    {
        CssValue result = inner.ResolveForward();
        if (result.IsZero())
        {
            // LeftToRight and RightToLeft both select Front; every other direction selects Host.
            // ResolveReverse uses the opposite pairing.
            if (Style().GetDirection() == DirectionKind.LeftToRight || Style().GetDirection() == DirectionKind.RightToLeft)
            {
                result = Front();
            }
            else
            {
                result = Host();
            }
        }
        // A non-zero inner value passes through unchanged, so the fallback applies only to zero
        // results.
        return result;
    }

    [SpecialName]
    public void ResolveForward(CssValue value)
    {
        inner.ResolveForward(value);
    }

    /// <summary>
    /// Mirrors ResolveForward with the fallbacks swapped. With a zero inner value and a LeftToRight
    /// style, this returns Host() while ResolveForward returns Front().
    /// </summary>
    [SpecialName]
    public CssValue ResolveReverse()
    {
        CssValue result = inner.ResolveReverse();
        if (result.IsZero())
        {
            if (Style().GetDirection() == DirectionKind.LeftToRight || Style().GetDirection() == DirectionKind.RightToLeft)
            {
                result = Host();
            }
            else
            {
                result = Front();
            }
        }
        return result;
    }

    [SpecialName]
    public void ResolveReverse(CssValue value)
    {
        inner.ResolveReverse(value);
    }

    public IPropertySet Next()
    {
        return inner.Next();
    }

    /// <summary>
    /// Returns the unwrapped inner element, not this decorator. When pendingTarget is null, inner
    /// is returned with its Target left untouched.
    /// </summary>
    public IPropertySet ApplyPendingTarget()
    {
        if (pendingTarget != null)
        {
            inner.Target(pendingTarget);
        }
        return inner;
    }

    public Type[] Types()
    {
        return inner.Types();
    }

    /// <summary>
    /// This overload and the three transform methods after it return whatever the inner element
    /// computes, with no adjustment for group members.
    /// </summary>
    public BoundingBox Transform()
    {
        return inner.Transform();
    }

    public BoundingBox Transform(CssValue left, CssValue top, CssValue right, CssValue bottom)
    {
        return inner.Transform(left, top, right, bottom);
    }

    public BoundingBox Transform(float factor)
    {
        return inner.Transform(factor);
    }

    public BoundingBox AbsoluteTransform()
    {
        return inner.AbsoluteTransform();
    }

    public BoundingBox Inverse()
    {
        return inner.Inverse();
    }

    /// <summary>
    /// Stores the caller's list by reference and switches on group mode, so later changes to that
    /// list change what Translate moves.
    /// </summary>
    public void AssignTargets(List<Tuple<int, IPropertySet>> value)
    {
        SetTargets(value);
        SetGroup(true);
    }

    /// <summary>
    /// The shorter overloads fill in zero offsets and false flags. Translate() passes (0, 0) and so
    /// moves nothing, while Translate(3f) becomes Translate(3, 0, false, false).
    /// </summary>
    public void Translate()
    {
        Translate(0f, 0f);
    }

    public void Translate(float dx)
    {
        Translate(dx, 0f);
    }

    public void Translate(float dx, float dy)
    {
        Translate(dx, dy, false, false);
    }

    public void Translate(float dx, float dy, bool primaryFlag)
    {
        Translate(dx, dy, primaryFlag, false);
    }

    /// <summary>
    /// Chooses one of three paths in order: group members first, then the split element's
    /// Horizontal and Vertical values, then inner.Translate.
    /// </summary>
    public void Translate(float dx, float dy, bool primaryFlag, bool secondaryFlag)
    {
        // A zero offset on both axes returns without touching anything, so group members and inner
        // get no call.
        if (dx != 0f || dy != 0f)
        {
            // Group mode takes priority over IsSplit, and the inner element is not moved
            // separately here. In a Create-built group it moves only because it is also the single
            // target.
            if (IsGroup())
            {
                {
                    foreach (Tuple<int, IPropertySet> item in GetTargets())
                    {
                        // Each target receives both dx and dy, so group members move on both axes.
                        item.Item2.Translate(dx, dy, primaryFlag, secondaryFlag);
                    }
                    // Ends the method after the loop so the split and plain paths cannot move the
                    // element a second time.
                    return;
                }
            }
            // The split path ignores primaryFlag and secondaryFlag and writes the two axis values
            // directly through the inner element's setters.
            if (IsSplit())
            {
                IPropertySet horizontalTarget = inner;
                // Converts dx to CssValue and adds it with CssValue's + operator before storing
                // the result back into Horizontal.
                horizontalTarget.Horizontal(horizontalTarget.Horizontal() + (CssValue)dx);
                IPropertySet verticalTarget = inner;
                verticalTarget.Vertical(verticalTarget.Vertical() + (CssValue)dy);
            }
            else
            {
                // A non-split, non-group element gets the full call, flags included, and handles
                // the move itself.
                inner.Translate(dx, dy, primaryFlag, secondaryFlag);
            }
        }
    }

    /// <summary>
    /// Disposes only the wrapped element. The targets, the stored primary and secondary references
    /// and any pending target are left for their owners.
    /// </summary>
    public void Dispose()
    {
        // The null check covers a decorator whose inner was set to null through the constructor or
        // SetInner.
        if (inner != null)
        {
            inner.Dispose();
        }
    }
}
