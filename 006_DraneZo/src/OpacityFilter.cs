/*
 * Sets a color's alpha to the timestamp fraction times 255, rounded to even: fraction 0.5 gives
 * 127.5, which becomes 128.
 */
using System;

internal sealed class OpacityFilter : TimedState
{
        public override ColorValue9 Chain(ColorValue9 color)
        {
            double scale = 255d;
            int alpha = (int)Math.Round(scale * this.GetTimestamp().GetFraction());
            return new ColorValue9(alpha, color);
        }

        protected override TimedState Create()
        {
            return new OpacityFilter();
        }
}
