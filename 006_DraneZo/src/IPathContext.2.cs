/// <summary>
/// Drawing context for moving, closing paths and arcs, saving and restoring state, line width, text
/// drawn with a font, size, style, transform and language, and images placed at a point.
/// </summary>
internal interface IPathContext {
  void MoveTo(float x, float y);
  void ClosePath();
  void Arc(float x, float y, float radius);
  void Save();
  void Restore();
  void SetLineWidth(float width);
  void DrawText(yav font, string text, float size, System.Drawing.FontStyle style, cgh transform, float spacing, string language);
  void DrawTextRun(yav font, string text, float size, System.Drawing.FontStyle style, cgh transform, string direction, string language);
  void DrawImage(float x, float y, cgo image, string name);
}
