/*
 * Scales the root of the two components' mean square by percent/100; e.g. components 3 and 4 at 50
 * give about 1.77.
 */
using System;

internal sealed class ChromaDifferenceCalculator : ChromaMeasureBase
{
    protected override rjt CalculateChroma(bvd color, double percent)
    {
        return vlf.fcrl((percent / 100) * (System.Math.Sqrt(System.Math.Pow(color.__n79b52cce0a2c4694666f8d03().bcba().eggi(fgb.bfub), 2)
            + System.Math.Pow(color.__n79b52cce0a2c4694666f8d03().bcbc().eggi(fgb.bfub), 2)) / System.Math.Sqrt(2)));
    }
}
