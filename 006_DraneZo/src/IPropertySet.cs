/*
 * Large property contract in which most properties are overload pairs: a parameterless call reads
 * the value and a one-argument void call of the same name replaces it. Some, such as Pivot,
 * Offset, Stretch, Margin and Leading, have only the reader here. Values are mostly CssValue, with
 * flags as bool, several links to other IPropertySet instances, and geometry helpers that return
 * BoundingBox. Implementers must supply every member, since none has a default body.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Inherits IDisposable, so instances can be released in a using block.
/// </summary>
internal interface IPropertySet : IDisposable
{
  /// <summary>
  /// The value type is the nested StyleKeys type of ElementNode5, read and replaced through this
  /// pair.
  /// </summary>
  ElementNode5.StyleKeys Vector2Value();

  void Vector2Value(ElementNode5.StyleKeys value);

  /// <summary>
  /// Target, Owner, Root, Parent and Next all return IPropertySet, so sets link to one another; of
  /// these only Next has no setter.
  /// </summary>
  IPropertySet Target();

  void Target(IPropertySet value);

  /// <summary>
  /// Children is read-only enumeration, while Parts below is an IList whose setter swaps the whole
  /// list.
  /// </summary>
  IEnumerable<IPropertySet> Children();

  /// <summary>
  /// Nullable float, so an unset opacity stays distinct from zero.
  /// </summary>
  float? Opacity();

  void Opacity(float? value);

  CssValue Origin();

  void Origin(CssValue value);

  CssValue Pivot();

  CssValue Offset();

  CssValue Size();

  void Size(CssValue value);

  CssValue Rotation();

  void Rotation(CssValue value);

  CssValue Skew();

  void Skew(CssValue value);

  CssValue Stretch();

  CssValue Margin();

  CssValue Padding();

  void Padding(CssValue value);

  ElementNode5.ChildList Extent();

  void Extent(ElementNode5.ChildList value);

  IList<IPropertySet> Parts();

  void Parts(IList<IPropertySet> value);

  CssValue Anchor();

  void Anchor(CssValue value);

  CssValue Delta();

  CssValue Gap();

  CssStyleDeclaration Shadow();

  void Shadow(CssStyleDeclaration value);

  CssStyleDeclaration Outline();

  void Outline(CssStyleDeclaration value);

  CssValue Host();

  void Host(CssValue value);

  int Index();

  void Index(int value);

  int Priority();

  void Priority(int value);

  bool IsLocked();

  void IsLocked(bool value);

  /// <summary>
  /// Some flags, such as IsEnabled, IsSelected and IsSplit, are read-only here; others, such as
  /// IsFocused, pair with a setter.
  /// </summary>
  bool IsEnabled();

  bool IsSelected();

  bool IsFocused();

  void IsFocused(bool value);

  bool IsSplit();

  bool IsClipped();

  bool IsAnimated();

  bool IsHidden();

  void IsHidden(bool value);

  bool IsDirty();

  void IsDirty(bool value);

  bool IsCached();

  void IsCached(bool value);

  bool IsReversed();

  bool IsCollapsed();

  bool IsSticky();

  void IsSticky(bool value);

  bool IsPinned();

  bool IsOpaque();

  bool IsLooping();

  void IsLooping(bool value);

  bool IsPaused();

  bool IsMuted();

  void IsMuted(bool value);

  CssValue Center();

  void Center(CssValue value);

  CssValue Depth();

  void Depth(CssValue value);

  ValueRecord3 Tint();

  void Tint(ValueRecord3 value);

  ShapeBounds Scale();

  void Scale(ShapeBounds value);

  RenderKey Layer();

  void Layer(RenderKey value);

  KeyPair Mode();

  void Mode(KeyPair value);

  KeyTuple Filter();

  void Filter(KeyTuple value);

  CssValue Velocity2();

  CssValue Acceleration();

  void Acceleration(CssValue value);

  CssValue Friction();

  void Friction(CssValue value);

  CssValue Mass();

  void Mass(CssValue value);

  CssValue Weight();

  CssValue Reach();

  void Reach(CssValue value);

  CssValue Spacing();

  void Spacing(CssValue value);

  CssValue Inset();

  void Inset(CssValue value);

  CssValue Limit();

  void Limit(CssValue value);

  CssValue Step();

  void Step(CssValue value);

  CssValue Baseline();

  CssValue Ceiling();

  CssValue Floor();

  CssValue Span();

  void Span(CssValue value);

  CssValue Cursor();

  void Cursor(CssValue value);

  CssValue Ratio();

  void Ratio(CssValue value);

  CssValue Leading();

  /// <summary>
  /// Label returns a pair of strings and has no setter.
  /// </summary>
  Tuple<string, string> Label();

  CssValue Horizontal();

  void Horizontal(CssValue value);

  CssValue Vertical();

  void Vertical(CssValue value);

  TreeNode7 Color();

  void Color(TreeNode7 value);

  CssValue Weight2();

  void Weight2(CssValue value);

  NodeOptions Style();

  void Style(NodeOptions value);

  string Name();

  void Name(string value);

  CssValue Stride();

  void Stride(CssValue value);

  bool IsAligned();

  void IsAligned(bool value);

  OverflowMode Brush();

  void Brush(OverflowMode value);

  OverflowMode Pen();

  void Pen(OverflowMode value);

  CssValue Front();

  void Front(CssValue value);

  NodeKind8 Font();

  bool IsVisible();

  void IsVisible(bool value);

  IPropertySet Next();

  /// <summary>
  /// Returns an array of System.Type values; nothing here sets it.
  /// </summary>
  Type[] Types();

  /// <summary>
  /// Translate has five void overloads, from no arguments up to x, y, a relative flag and an
  /// animate flag.
  /// </summary>
  void Translate();

  void Translate(float x);

  void Translate(float x, float y);

  void Translate(float x, float y, bool relative);

  void Translate(float x, float y, bool relative, bool animate);

  EndpointPair Image();

  void Image(EndpointPair value);

  EndpointPair Icon();

  void Icon(EndpointPair value);

  EndpointPair Texture();

  void Texture(EndpointPair value);

  EndpointPair Sprite();

  void Sprite(EndpointPair value);

  IOutlineNode Sheet();

  void Sheet(IOutlineNode value);

  /// <summary>
  /// The Transform overloads, Inverse and Normalize each return a BoundingBox: one from four edge
  /// values, one from a single factor, the rest with no arguments.
  /// </summary>
  BoundingBox Transform(CssValue left, CssValue top, CssValue right, CssValue bottom);

  BoundingBox Transform(float factor);

  BoundingBox Inverse();

  BoundingBox Transform();

  BoundingBox Normalize();

  IPathBuilder4 Atlas();

  void Atlas(IPathBuilder4 value);

  CssValue Clip();

  void Clip(CssValue value);

  CssValue Crop();

  void Crop(CssValue value);

  CssValue Fill();

  void Fill(CssValue value);

  CssValue Border();

  void Border(CssValue value);

  CssValue Corner();

  void Corner(CssValue value);

  CssValue Outset();

  void Outset(CssValue value);

  CssValue ResolveReverse();

  void ResolveReverse(CssValue value);

  bool IsTransparent();

  void IsTransparent(bool value);

  float Angle();

  void Angle(float value);

  CssValue Weight3();

  void Weight3(CssValue value);

  float Speed();

  void Speed(float value);

  float Zoom();

  void Zoom(float value);

  /// <summary>
  /// Maps a string key to a list of ints; the setter replaces the whole dictionary.
  /// </summary>
  Dictionary<string, List<int>> Groups();

  void Groups(Dictionary<string, List<int>> value);

  IPropertySet Owner();

  void Owner(IPropertySet value);

  IPropertySet Root();

  void Root(IPropertySet value);

  /// <summary>
  /// Nullable System.Drawing RectangleF, so missing bounds read as null rather than as an empty
  /// rectangle.
  /// </summary>
  RectangleF? Bounds();

  void Bounds(RectangleF? value);

  /// <summary>
  /// Velocity is a float pair with a setter, unlike Velocity2, which returns a CssValue and is
  /// read-only.
  /// </summary>
  Tuple<float, float> Velocity();

  void Velocity(Tuple<float, float> value);

  IPropertySet Parent();

  void Parent(IPropertySet value);
}
