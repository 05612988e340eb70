/// <summary>
/// Supplies the drawing context's canvas, pen, brush, font, format and transform objects, and
/// accepts a clip.
/// </summary>
internal interface IContextProvider {
  dbj GetCanvas();
  vfw GetPen();
  rip GetBrush();
  kmf GetFont();
  aawl GetFormat();
  ILogger GetTransform();
  void SetClip(egc clip);
}
