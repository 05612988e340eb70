/// <summary>
/// Finds a double's decimal places, capped at 3, by scaling with powers of ten.
/// </summary>
internal sealed class DecimalPlaceCounter
{
    public static int CountDecimalPlaces(double value)
    {
        for (int i = 0; i < 3; i++)
        {
            double curVal = value * System.Math.Pow(10.0d, (double)i);
            // For 2.5, 2.5 isn't whole but 25 is, so this returns 1.
            if (curVal == (int)curVal)
            {
                return i;
            }
        }
        return 3;
    }
}
