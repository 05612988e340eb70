/*
 * Tints a color by adding the timestamp fraction times 255, rounded, to green; fraction 0.2 adds
 * 51, other channels unchanged.
 */
using System;

internal sealed class NoiseTintFilter : TimedState
{
    public override ColorValue9 Chain(ColorValue9 color)
    {
        ColorValue9 result = new ColorValue9(color.GetAlpha(), color.GetRed(), color.GetGreen() + (int)Math.Round(255.0 * GetTimestamp().GetFraction()), color.GetBlue());
        return result;
    }

    protected override TimedState Create()
    {
        return new NoiseTintFilter();
    }
}
