/*
 * Drawing-state interface for path painting that can begin, close, fill, stroke and reset a path.
 * It has getter and setter pairs for line width, miter limit, dash offset, origin, clip bounds,
 * opacity, shadow, alpha, start and end points, transform and timestamp, and it applies a paint.
 */
using DraneZo;
using System.Drawing;
internal interface IPathPainter
{
  void SetTransform(IStyleState state);

  void BeginPath();

  void ClosePath();

  void FillPath();

  void StrokePath();

  void ResetPath();

  float GetLineWidth();

  void SetLineWidth(float value);

  float GetMiterLimit();

  void SetMiterLimit(float value);

  float GetDashOffset();

  void SetDashOffset(float value);

  int GetGradientMode();

  void SetGradientStops(
    int forTransformType,
    float m11,
    float m12,
    float m21,
    float m22);

  PointF GetOrigin();

  void SetOrigin(PointF value);

  RectangleF GetClipBounds();

  void SetClipBounds(RectangleF value);

  float GetOpacityLevel();

  void SetOpacityLevel(float value);

  float GetShadowBlur();

  void SetShadowBlur(float value);

  /// <summary>
  /// Line join, fill rule, blend, composite, text and gradient modes are plain ints, so the valid
  /// codes are whatever implementers accept.
  /// </summary>
  int GetLineJoin();

  void SetLineJoin(int value);

  int GetFillRule();

  void SetFillRule(int value);

  int GetBlendMode();

  void SetBlendMode(int value);

  int GetCompositeMode();

  void SetCompositeMode(int value);

  float GetAlpha();

  void SetAlpha(float value);

  void SetTextMode(int value);

  PointF GetStartPoint();

  void SetStartPoint(PointF value);

  PointF GetEndPoint();

  void SetEndPoint(PointF value);

  PointF GetShadowOffset();

  void SetShadowOffset(PointF value);

  /// <summary>
  /// Reading the transform pairs with SetCurrentTransform. SetTransform at the top also takes an
  /// IStyleState.
  /// </summary>
  IStyleState GetTransform();

  void SetCurrentTransform(IStyleState value);

  bool ApplyPaint(IPaint p0, bool p1);

  TimeStamp GetTimestamp();

  void SetTimestamp(TimeStamp value);
}
