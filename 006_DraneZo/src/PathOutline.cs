using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Takes ownership of the path and pen. Dispose releases both, so callers must not dispose or reuse
/// them afterwards.
/// </summary>
internal sealed class PathOutline : IPathDrawer2, IDisposable
{
    private GraphicsPath path;
    private Pen pen;

    public PathOutline(GraphicsPath path, Pen pen)
    {
        this.path = path;
        this.pen = pen;
    }

    public void DrawPath(Graphics graphics, GraphicsPath clipPath = null)
    {
        graphics.DrawPath(pen, path);
    }

    public void Dispose()
    {
        if (path != null)
        {
            path.Dispose();
        }
        if (pen != null)
        {
            pen.Dispose();
        }
    }
}
