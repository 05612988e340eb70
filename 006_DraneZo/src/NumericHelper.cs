/*
 * Holds NaN and negative-infinity values and rounds a double to the nearest int.
 */
using System.Diagnostics.CodeAnalysis;

internal sealed class NumericHelper
{
    public static readonly double NotANumber = double.NaN;
    public static readonly double NegativeInfinity = double.NegativeInfinity;
    public static int RoundToNearest(double x)
    {
        var result = (int)x;
        var fraction = x - result;
        if (fraction >= 1 || fraction <= -1)
        {
            return result;
        }

        // Halves round up only for positive values: 2.5 truncates to 2 with fraction 0.5 and gives
        // 3, while -2.5 gives -2.
        if (fraction >= 0.5) return result + 1;
        if (fraction < -0.5) return result - 1;
        return result;
    }
}
