/*
 * Builds a path from moves, lines, curves, arcs, ellipses and appended paths. Position, size,
 * rotation and skew can be read and set. It can also transform points and rectangles, clone itself
 * and reset.
 */
using System.Drawing;
using System.Runtime.InteropServices;

#nullable disable
#pragma warning disable CS1591
[ComVisible(true)]
[ElementKind(ApiLevel.Code)]
internal interface IPathBuilder3
{
  bool IsClosed();

  void Close();

  float GetX();

  void SetX(float x);

  float GetY();

  void SetY(float y);

  float GetWidth();

  void SetWidth(float width);

  float GetHeight();

  void SetHeight(float height);

  float GetRotation();

  void SetRotation(float angle);

  float GetSkew();

  void SetSkew(float skew);

  float[] GetDashPattern();

  /// <summary>
  /// TransformPoint and TransformRectangle must return their results, because PointF and RectangleF
  /// are structs passed by value and the caller's argument cannot change.
  /// </summary>
  PointF TransformPoint(PointF point);

  void AddPoints(PointF[] points);

  RectangleF TransformRectangle(RectangleF rectangle);

  /// <summary>
  /// Every Add and AppendPath overload without PathOptions has a twin that takes it, so adding
  /// options does not change how the shape is called.
  /// </summary>
  void AddLine(float x, float y, PathOptions options);

  void AddLine(float x, float y);

  void AddCurve(float x, float y, PathOptions options);

  void AddCurve(float x, float y);

  /// <summary>
  /// AppendPath takes another IPathBuilder3, so a copy made with Clone can be appended without
  /// sharing the original.
  /// </summary>
  void AppendPath(IPathBuilder3 path, PathOptions options);

  void AppendPath(IPathBuilder3 path);

  void MoveTo(float x, float y);

  void AddArc(float radius, PathOptions options);

  void AddArc(float radius);

  void AddEllipse(float radius, PointF center, PathOptions options);

  void AddEllipse(float radius, PointF center);

  void Reset();

  IPathBuilder3 Clone();

  bool IsEmpty();
}
