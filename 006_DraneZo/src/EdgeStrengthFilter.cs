/*
 * Scales strength/100 by the root of the summed squares of two dkpz channel values, divided by √2,
 * and passes the result to MathUtil.cvfd.
 */
using System;

internal sealed class EdgeStrengthFilter : ImageFilter
{
    protected override FilterResult ComputeGradientMagnitude(ImageSource2 image, double strength)
    {
        double scale = strength / 100.0;
        double horizontal = Math.Pow(image.bwva().bxzg().awfy(ChannelKind.dkpz), 2.0);
        // For example, strength 50 with both values 10 gives sqrt(200)/√2 = 10, times 0.5 = 5.
        return MathUtil.cvfd(scale * (Math.Sqrt(horizontal +
                                                Math.Pow(image.bwva().bxzi().awfy(ChannelKind.dkpz), 2.0)) /
                                      Math.Sqrt(2.0)));
    }
}
