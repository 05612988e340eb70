/// <summary>
/// Draws a GDI+ graphics path onto a Graphics object, and the surface is disposable.
/// </summary>
internal interface IDrawingSurface3 : System.IDisposable
{
void DrawPath(System.Drawing.Graphics graphics, System.Drawing.Drawing2D.GraphicsPath graphicsPath);
} // END interface
