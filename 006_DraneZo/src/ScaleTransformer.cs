/*
 * Scales a color's blue channel by the timestamp's gouk() factor, rounding halves to even (2.5 to
 * 2), and keeps alpha, red and green unchanged.
 */
using System;

internal sealed class ScaleTransformer : TimedState
{
    #region External Methods
    public override ColorValue9 Chain(ColorValue9 color)
    {
        return new ColorValue9(color.GetAlpha(), color.GetRed(), color.GetGreen(), (int)Math.Round(color.GetBlue() * GetTimestamp().gouk()));
    }

    protected override TimedState Create() => new ScaleTransformer();
    #endregion
}
