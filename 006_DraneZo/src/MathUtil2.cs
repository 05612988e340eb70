/// <summary>
/// Rounds a double to an int by truncating, then stepping one unit when the fraction reaches 0.5 or
/// falls below -0.5: 2.5 gives 3, -2.5 gives -2, -2.6 gives -3.
/// </summary>
internal sealed class MathUtil2
{
    public static readonly double NotANumber = double.NaN;
    public static readonly double NegativeInfinity = double.NegativeInfinity;

    public static int RoundHalfAway(double value)
    {
        int whole = (int)value;
        double fraction = value - whole;
        if (fraction >= 1)
            return whole;
        if (fraction <= -1)
            return whole;
        if (fraction >= 0.5)
            return whole + 1;
        if (fraction < -0.5)
            return whole - 1;
        return whole;
    }
}
