/*
 * Describes a linear gradient between two points, given in points, and two colours, and builds a
 * GDI+ LinearGradientBrush from them with the points converted to pixels. The built brush is
 * cached, returned on every later CreateBrush call and released by Dispose. A clone copies the
 * description but not the cached brush.
 */
using Aspose.Cells;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TwoPointGradientBrush : Brush, IBrushFactory
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private PointF startPoint;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private PointF endPoint;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Color startColor;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Color endColor;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private LinearGradientBrush brush;

    public TwoPointGradientBrush(PointF startPoint, PointF endPoint, Color startColor, Color endColor, float factor)
    {
        this.startPoint = startPoint;
        this.endPoint = endPoint;
        this.startColor = startColor;
        this.endColor = endColor;
    }

    public Brush CreateBrush()
    {
        // The brush is built only on the first call; later calls return the same cached instance.
        if (this.brush == null)
        {
            this.brush = new LinearGradientBrush(this.ToPixels(this.GetStartPoint()), this.ToPixels(this.GetEndPoint()), this.startColor, this.endColor);
        }
        return this.brush;
    }

    private PointF ToPixels(PointF point)
    {
        // Both coordinates go through UnitConverter2.PointsToPixels as doubles and are narrowed
        // back to float.
        return new PointF((float)UnitConverter2.PointsToPixels((double)point.X), (float)UnitConverter2.PointsToPixels((double)point.Y));
    }

    public Color GetEndColor()
    {
        return this.endColor;
    }

    public Color GetStartColor()
    {
        return this.startColor;
    }

    public PointF GetEndPoint()
    {
        return this.endPoint;
    }

    public PointF GetStartPoint()
    {
        return this.startPoint;
    }

    public override object Clone()
    {
        PointF start = new PointF(this.startPoint.X, this.startPoint.Y);
        PointF point = new PointF(this.endPoint.X, this.endPoint.Y);
        // Rebuilding each colour from its ARGB value keeps all four channels but drops any
        // named-colour identity.
        Color color1 = Color.FromArgb(this.startColor.ToArgb());
        Color color2 = Color.FromArgb(this.endColor.ToArgb());
        float factor = 1f;
        return new TwoPointGradientBrush(start, point, color1, color2, factor);
    }

    protected override void Dispose(bool disposing)
    {
        // Only the lazily built brush holds GDI+ resources, so if CreateBrush was never called
        // there is nothing to release.
        if (this.brush != null)
        {
            this.brush.Dispose();
        }
    }
}
