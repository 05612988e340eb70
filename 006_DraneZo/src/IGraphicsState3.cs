/*
 * Mutable path contract: fill rule, emptiness check and native path handle, plus append, reset,
 * close-figure and transform steps and adders for lines, Béziers, rectangles, rounded rectangles
 * and arcs.
 */
#nullable disable
internal interface IGraphicsState3
{
  FillRule3 GetFillRule();

  void SetFillRule(FillRule3 p0);

  bool IsEmpty();

  object GetNativePath();

  /// <summary>
  /// Append takes a second state and an IPathBuilder4, the same builder type Transform accepts.
  /// </summary>
  void Append(IGraphicsState3 p0, IPathBuilder4 p1);

  void Reset();

  void CloseFigure();

  void Transform(IPathBuilder4 p0);

  void AddLine(float p0, float p1, float p2, float p3);

  void AddBezier(float p0, float p1, float p2, float p3, float p4, float p5);

  void AddRoundRectangle(float p0, float p1, float p2, float p3, float p4);

  void AddRectangle(float p0, float p1, float p2, float p3);

  void AddArc(float p0, float p1, float p2, float p3, float p4);

  void AddArc(float p0, float p1, float p2, float p3, float p4, bool p5);

  void AddEllipticalArc(float p0, float p1, float p2, float p3, float p4, float p5, float p6);

  void AddEllipticalArc(float p0, float p1, float p2, float p3, float p4, float p5, float p6, bool p7);
}
