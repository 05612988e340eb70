/*
 * Replaces a colour's green channel with 255 times the current timestamp value, rounded, and keeps
 * alpha, red and blue; for example 0.5 gives 127.5, which Math.Round's default to-even rule makes
 * 128.
 */
using System;

internal sealed class GreenChannelState : TimedState
{
    public override ColorValue9 Chain(ColorValue9 color)
    {
        return new ColorValue9(
            color.GetAlpha(),
            color.GetRed(),
            (int)Math.Round(255d * GetTimestamp().GetValue()),
            color.GetBlue());
    }

    protected override TimedState Create()
    {
        return new GreenChannelState();
    }
}
