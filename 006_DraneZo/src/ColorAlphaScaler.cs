/*
 * Builds a color that keeps the input's alpha, green and blue and puts 255 times the timestamp's
 * gouk() value, rounded, in the second constructor slot.
 */
using System;
using DraneZo;

internal sealed class ColorAlphaScaler : TimedState
{
    public override ColorValue9 Chain(ColorValue9 color)
    {
        return new ColorValue9(color.GetAlpha(), (int)System.Math.Round(255d * this.GetTimestamp().gouk()), color.GetGreen(), color.GetBlue());
    }

    protected override TimedState Create()
    {
        return new ColorAlphaScaler();
    }
}
