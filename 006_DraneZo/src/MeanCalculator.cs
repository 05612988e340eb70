/*
 * Returns the sum of two values divided by the divisor. For example, (4 + 6) / 2 = 5. A zero
 * divisor gives infinity or NaN rather than throwing.
 */
#pragma warning disable
using System;
internal sealed class MeanCalculator : IInterpolator {
    public System.Double ComputeDistance ( System.Double first, System.Double second, System.Double divisor ) {
        return ( first + second ) / divisor;
    }
}
#pragma warning restore
