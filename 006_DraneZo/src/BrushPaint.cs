/*
 * Wraps a SolidBrush as a BrushBase2 and converts its colour to and from ColorValue. Clone copies
 * the brush, so the two objects never share one, and Dispose disposes the wrapped brush.
 */
using System.Drawing;

internal sealed class BrushPaint : BrushBase2
{
    private SolidBrush brush;
    internal BrushPaint(SolidBrush solidBrush)
    {
        brush = solidBrush;
    }

    public BrushPaint(ColorValue color)
    {
        brush = new SolidBrush(color.ToColor());
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override Brush GetBrush()
    {
        return brush;
    }

    public override object Clone()
    {
        return new BrushPaint((SolidBrush)brush.Clone());
    }

    public override void Dispose()
    {
        brush.Dispose();
    }

    public ColorValue GetColor()
    {
        return new ColorValue(brush.Color);
    }

    public void SetColor(ColorValue color)
    {
        // Changes the wrapped brush in place, so the brush returned by GetBrush shows the new
        // colour.
        brush.Color = color.ToColor();
    }
}
