/// <summary>
/// Drawing context contract with state get, set and restore, style application, and primitive
/// shapes given in float coordinates.
/// </summary>
[ComVersionAttribute((ComVersion)2)]
internal interface IGraphicsContext2
{
  ata GetState();
  void SetState(ata state);
  bool IsSaved();
  object GetTag();
  void CopyTo(IGraphicsContext2 target, IShapeStyle2 style);
  void Clear();
  void Restore();
  void Apply(IShapeStyle2 style);
  void DrawRectangle(float x, float y, float width, float height);
  void DrawCurve(float x1, float y1, float x2, float y2, float x3, float y3);
  /// <summary>
  /// Arcs and pies take a start angle and a sweep, so the end angle is start plus sweep; for
  /// example start 90 and sweep 180 ends at 270.
  /// </summary>
  void DrawArc(float x, float y, float radius, float startAngle, float sweepAngle);
  void DrawLine(float x1, float y1, float x2, float y2);
  void DrawEllipse(float x, float y, float width, float height, float rotation);
  /// <summary>
  /// This overload adds a flag for choosing a filled shape over an outline.
  /// </summary>
  void DrawEllipse(float x, float y, float width, float height, float rotation, bool filled);
  void DrawPie(float x, float y, float width, float height, float rotation, float startAngle, float sweepAngle);
  void DrawPie(float x, float y, float width, float height, float rotation, float startAngle, float sweepAngle, bool filled);
}
