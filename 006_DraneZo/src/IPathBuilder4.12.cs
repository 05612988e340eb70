/// <summary>
/// Path builder with a roh style and a closed flag. It starts and closes paths, sets an aafj
/// transform, and adds lines, cubic curves, plain or rounded rectangles, arcs and polygons. It can
/// copy its path into another builder.
/// </summary>
[pmt(kar.Type)]
internal interface IPathBuilder4
{
  roh GetPathStyle();

  void SetPathStyle(roh style);

  bool IsClosedPath();

  object GetPathData();

  /// <summary>
  /// The target is another IPathBuilder4, and the given aafj transform applies to the copy.
  /// </summary>
  void CopyPathTo(IPathBuilder4 target, aafj transform);

  void BeginPath();

  void ClosePath();

  void SetTransform(aafj transform);

  void AddLine(float x1, float y1, float x2, float y2);

  void AddCurve(float x1, float y1, float x2, float y2, float x3, float y3);

  void AddRoundedRectangle(float x, float y, float width, float height, float radius);

  void AddRectangle(float x, float y, float width, float height);

  void AddArc(float x, float y, float radius, float startAngle, float sweepAngle);

  /// <summary>
  /// This overload has the same parameters as the plain AddArc, plus a direction flag; the polygon
  /// overloads below follow the same pattern.
  /// </summary>
  void AddArc(float x, float y, float radius, float startAngle, float sweepAngle, bool clockwise);

  void AddPolygon(
    float x,
    float y,
    float width,
    float height,
    float startAngle,
    float sweepAngle,
    float rotation);

  void AddPolygon(
    float x,
    float y,
    float width,
    float height,
    float startAngle,
    float sweepAngle,
    float rotation,
    bool clockwise);
}
