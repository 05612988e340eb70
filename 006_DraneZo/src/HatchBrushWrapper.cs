/*
 * Wraps a System.Drawing HatchBrush as a BrushBase, converting the style through wkh and the
 * colours through DrawingColor. The wrapper owns the brush: Dispose releases it, and Clone wraps a
 * separate brush copy.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class HatchBrushWrapper : BrushBase
{
    private HatchBrush brush;

    internal HatchBrushWrapper(HatchBrush brush)
    {
        this.brush = brush;
    }

    public HatchBrushWrapper(nra style, DrawingColor foreColor, DrawingColor backColor)
    {
        brush = new HatchBrush(wkh.fsqb(style), foreColor.ToColor(), backColor.ToColor());
    }

    /// <summary>
    /// Returns the wrapped brush itself, so disposing it also disposes this wrapper's brush.
    /// </summary>
    internal override Brush __ndcec762fd51477a90db6b5eb()
    {
        return brush;
    }

    public override object Clone()
    {
        return new HatchBrushWrapper((HatchBrush)brush.Clone());
    }

    public override void Dispose()
    {
        brush.Dispose();
    }

    public nra GetHatchStyle()
    {
        return wkh.fsqc(brush.HatchStyle);
    }

    public DrawingColor GetForeColor()
    {
        return new DrawingColor(brush.ForegroundColor);
    }

    public DrawingColor GetBackColor()
    {
        return new DrawingColor(brush.BackgroundColor);
    }
}
