/*
 * Receives glyph outline commands and appends them to a GDI+ GraphicsPath. currentPoint tracks the
 * pen, so each line or curve starts where the previous one ended.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Font.Rendering;
using Aspose.Font.RenderingPath;

internal sealed class GlyphPathPainter : IGlyphOutlinePainter
{
    private readonly GraphicsPath path;

    /// <summary>
    /// Starts at (0, 0) as a default struct until the first MoveTo.
    /// </summary>
    private PointF currentPoint;

    public GlyphPathPainter(GraphicsPath a)
    {
        this.path = a;
    }

    public void MoveTo(MoveTo a)
    {
        // Closing the open figure first keeps the previous contour separate from the next.
        path.CloseFigure();

        this.currentPoint.X = (float)a.X;
        this.currentPoint.Y = (float)a.Y;
    }

    public void LineTo(LineTo a)
    {
        float float1 = (float)a.X;
        float float2 = (float)a.Y;

        path.AddLine(this.currentPoint.X, this.currentPoint.Y, float1, float2);

        currentPoint.X = float1;
        currentPoint.Y = float2;
    }

    public void CurveTo(CurveTo a)
    {
        float float1 = (float)a.X3;
        float float2 = (float)a.Y3;

        // Adds a cubic Bezier from the pen through two control points, and its end point becomes
        // the new pen position.
        path.AddBezier(this.currentPoint.X, this.currentPoint.Y, (float)a.X1, (float)a.Y1, (float)a.X2, (float)a.Y2, float1, float2);

        currentPoint.X = float1;
        currentPoint.Y = float2;
    }

    public void ClosePath()
    {
        this.path.CloseFigure();
    }

}
