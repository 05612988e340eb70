/*
 * Produces a color whose blue channel is raised by 255 times the timestamp's fraction; alpha, red
 * and green are unchanged.
 */
using System;

sealed class ChannelShifter : TimedState
{
    public override ColorValue9 Chain(ColorValue9 color)
    {
        // For example, a fraction of 0.5 gives Math.Round(127.5), which is 128 under
        // round-half-to-even, so blue 100 becomes 228.
        ColorValue9 shifted = new ColorValue9(color.GetAlpha(), color.GetRed(), color.GetGreen(), color.GetBlue() + ((int)(System.Math.Round(255 * GetTimestamp().GetFraction()))));
        return shifted;
    }

    protected override TimedState Create()
    {
        var shifter = new ChannelShifter();
        return shifter;
    }
}
