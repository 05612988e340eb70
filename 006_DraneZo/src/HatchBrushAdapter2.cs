/*
 * Wraps a GDI+ HatchBrush and converts between the program's hatch style and color types and the
 * System.Drawing ones through HatchStyleExtensions and ColorValue. Each adapter owns its brush:
 * Clone copies the brush into a new adapter, and Dispose frees it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class HatchBrushAdapter2 : BrushBase2
{
    private HatchBrush hatchBrush;

    internal HatchBrushAdapter2(HatchBrush hatchBrush)
    {
        this.hatchBrush = hatchBrush;
    }

    public HatchBrushAdapter2(HatchBrushStyle style, ColorValue foreColor, ColorValue backColor)
    {
        hatchBrush = new HatchBrush(HatchStyleExtensions.ToHatchStyle(style), foreColor.ToColor(), backColor.ToColor());
    }

    /// <summary>
    /// Returns the wrapped brush itself, not a copy, so it stops working once the adapter is
    /// disposed.
    /// </summary>
    internal override Brush GetBrush()
    {
        return hatchBrush;
    }

    public override object Clone()
    {
        return new HatchBrushAdapter2((HatchBrush)hatchBrush.Clone());
    }

    public override void Dispose()
    {
        hatchBrush.Dispose();
    }

    public HatchBrushStyle GetHatchStyle()
    {
        return HatchStyleExtensions.ToHatchBrushStyle(hatchBrush.HatchStyle);
    }

    public ColorValue GetForegroundColor()
    {
        return new ColorValue(hatchBrush.ForegroundColor);
    }

    public ColorValue GetBackgroundColor()
    {
        return new ColorValue(hatchBrush.BackgroundColor);
    }
}
