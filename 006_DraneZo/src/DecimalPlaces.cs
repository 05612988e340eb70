/*
 * Returns the fewest decimal places, from 0 to 2, that make a value whole, so 2.5 gives 1; any
 * value needing more gives 3.
 */
using System;

internal sealed class DecimalPlaces
{
    public static int CountDecimalPlaces(double value)
    {
        for (int p = 0; p < 3; p++)
        {
            double value2 = value * Math.Pow(10.0, (double)p);
            if (value2 == (double)(int)value2)
            {
                return p;
            }
        }

        return 3;
    }
}
