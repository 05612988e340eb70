/*
 * Parses number text and pushes integers onto the evaluation stack. ParseValue reads "base#digits"
 * or a plain integer, and falls back to a double when integer parsing fails. IntegerAssignRule
 * converts a value taken from the stack item to int and pushes it.
 */
using System;
using System.Globalization;

internal sealed class ParseHelper
{
    internal static NumberFormatInfo numberFormat = CultureInfo.GetCultureInfo(StringTable5.Lookup(-844749351)).NumberFormat;

    public static ActionTypeBase ParseValue(string str)
    {
        try
        {
            int d = str.IndexOf('#');
            // d > 0 means a leading '#' is not treated as a base marker.
            if (d > 0)
            {
                int n = int.Parse(str.Substring(0, d));
                // For "16#FF" the base is 16 and the result is 255. Convert.ToInt32 accepts only
                // bases 2, 8, 10 and 16 and throws ArgumentException for others, which is not
                // caught here.
                int decimalPart = Convert.ToInt32(str.Substring(d + 1), n);
                return new IntegerValue(decimalPart);
            }

            return new IntegerValue(int.Parse(str, numberFormat));
        }
        catch (FormatException)
        {
            // The whole string is parsed again as a double, so "1.5" gives a DoubleValue.
            return new DoubleValue(double.Parse(str, numberFormat));
        }
        catch (OverflowException)
        {
            return new DoubleValue(double.Parse(str, numberFormat));
        }
    }
}

[Serializable]
internal sealed class IntegerAssignRule : ActionRegistry3
{
    public override string GetLabel()
    {
        return StringTable5.Lookup(-845032698);
    }

    public override bool Execute(EvalStack package)
    {
        var item = package.__n9ceaa4ac80af10b144b7e2f3();
        // The value is cast to int before being pushed as an IntegerValue.
        int size = (int)item.__nbfeb456aba82cc399269f0e0();
        package.Push(new IntegerValue(size));
        return true;
    }
}
