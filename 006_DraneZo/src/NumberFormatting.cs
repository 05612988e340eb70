/*
 * Turns angle values into text with a "deg" or "rad" suffix. Float values are formatted through
 * FormatFloat with a fixed en-US culture, so the result does not depend on the thread's current
 * culture.
 */
using System.Globalization;

internal sealed class NumberFormatting
{
    internal static string FormatFloat(float value)
    {
        // Keeps at most five decimals and drops trailing zeros. For example, 1.5f gives "1.5", 2f
        // gives "2" and 0.123456f gives "0.12346".
        return value.ToString("0.#####", NumberFormatting.Culture);
    }

    internal static string FormatWithSpace(float value)
    {
        float num = value;
        return NumberFormatting.FormatFloat(num) + "deg";
    }

    internal static string FormatWithSpace(int value)
    {
        int num = value;
        return num.ToString() + "deg";
    }

    internal static string FormatWithUnit(float value)
    {
        float num = value;
        return NumberFormatting.FormatFloat(num) + "rad";
    }

    internal static string FormatWithUnit(int value)
    {
        int num = value;
        return num.ToString() + "rad";
    }

    internal static CultureInfo Culture = CultureInfo.CreateSpecificCulture("en-US");
}
