/*
 * Path and geometry interface that holds position, size, radius and angle as float getter and
 * setter pairs. It builds a path from line, curve and arc segments and appended paths, and offers
 * point and rectangle transforms, a dash pattern, reset, clone and empty and identity checks.
 */
using System.Drawing;
using System.Runtime.InteropServices;
[ComVisible(true)]
[ExtensionKind(ElementKind.Interface)]
internal interface IGraphicsPath2
{
  bool IsIdentity();

  void Close();

  float GetX();

  void SetX(float value);

  float GetY();

  void SetY(float value);

  float GetWidth();

  void SetWidth(float value);

  float GetHeight();

  void SetHeight(float value);

  float GetRadius();

  void SetRadius(float value);

  float GetAngle();

  void SetAngle(float value);

  float[] GetDashPattern();

  PointF TransformPoint(PointF p0);

  /// <summary>
  /// Returns nothing, so results can reach the caller only through the passed array.
  /// </summary>
  void TransformPoints(PointF[] pts);

  RectangleF TransformRect(RectangleF p0);

  /// <summary>
  /// Each segment and AddPath call that takes a TransformOrder has an overload without one; the
  /// order that overload uses is up to the implementer.
  /// </summary>
  void LineTo(float sX, float sY, TransformOrder op);

  void LineTo(float sX, float sY);

  void CurveTo(float angle, float ox, TransformOrder op);

  void CurveTo(float angle, float ox);

  void AddPath(IGraphicsPath2 matrix2, TransformOrder op);

  void AddPath(IGraphicsPath2 matrix2);

  void SetOffset(float trX, float trY);

  void ArcTo(float angle, TransformOrder op);

  void ArcTo(float angle);

  void ArcToPoint(float angle, PointF ptV, TransformOrder op);

  void ArcToPoint(float angle, PointF ptV);

  void Reset();

  IGraphicsPath2 Clone();

  bool IsEmpty();
}
