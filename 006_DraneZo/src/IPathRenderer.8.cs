/// <summary>
/// Disposable renderer that draws a GraphicsPath onto a Graphics surface.
/// </summary>
internal interface IPathRenderer : System.IDisposable {
  void Render(System.Drawing.Graphics graphics, System.Drawing.Drawing2D.GraphicsPath path);
}
