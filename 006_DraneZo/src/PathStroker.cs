/*
 * Strokes a stored path with a stored pen and disposes both.
 */
using System;
/// <summary>
/// Paint ignores the clip argument. Dispose skips any null field.
/// </summary>
internal sealed class PathStroker:IGraphicsPainter,System.IDisposable{private System.Drawing.Drawing2D.GraphicsPath path;private System.Drawing.Pen pen;public PathStroker(System.Drawing.Drawing2D.GraphicsPath path,System.Drawing.Pen pen){this.path=path;this.pen=pen;}public void Paint(System.Drawing.Graphics graphics,System.Drawing.Drawing2D.GraphicsPath clip=null){graphics.DrawPath(pen,path);}public void Dispose(){if(path!=null){path.Dispose();}if(pen!=null){pen.Dispose();}}}
