/*
 * Validates method arguments and throws the matching standard exception when a check fails:
 * ArgumentNullException for null or empty input, ArgumentOutOfRangeException for numeric bounds,
 * or a caller-supplied exception for boolean checks. Overloads without a message build one from a
 * string-table format filled with the parameter name, then delegate to the overload that does the
 * actual test.
 */
using System;
using System.Globalization;

internal static class ArgumentGuard
{
    public static void ThrowIfNull(object value, string paramName)
    {
        ThrowIfNull(value, paramName, string.Format(StringTable.GetTagName(-510354100), paramName));
    }

    public static void ThrowIfNull(object value, string paramName, string message)
    {
        if (value == null)
            throw new ArgumentNullException(paramName, message);
    }

    public static void ThrowIfNullOrEmpty(string value, string paramName)
    {
        ThrowIfNullOrEmpty(value, paramName, string.Format(StringTable.GetTagName(-510354133), paramName));
    }

    public static void ThrowIfNullOrEmpty(string value, string paramName, string message)
    {
        // An empty string is treated like null here and also raises ArgumentNullException, not
        // ArgumentException.
        if (string.IsNullOrEmpty(value))
            throw new ArgumentNullException(paramName, message);
    }

    public static void ThrowIfFalse(bool condition, string paramName)
    {
        ThrowIfFalse(condition, new ArgumentException(StringTable.GetTagName(-510354167), paramName));
    }

    public static void ThrowIfLessThan(double value, double minimum, string paramName)
    {
        if (value < minimum)
        {
            string message = string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510354199), paramName, minimum);
            throw new ArgumentOutOfRangeException(paramName, message);
        }
    }

    public static void ThrowIfLessThan(double? value, double minimum, string paramName)
    {
        // A null nullable means the argument was not supplied, so no check is made.
        if (value.HasValue)
            ThrowIfLessThan(value.Value, minimum, paramName);
    }

    public static void ThrowIfOutOfRange(double value, double minimum, double maximum, string paramName)
    {
        // Both bounds are inclusive: with minimum 0 and maximum 1, the values 0 and 1 pass while
        // 1.5 throws. NaN fails both comparisons and so passes.
        if (value < minimum || value > maximum)
        {
            string message = string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510354225), minimum, maximum);
            throw new ArgumentOutOfRangeException(paramName, message);
        }
    }

    public static void ThrowIfOutOfRange(double? value, double minimum, double maximum, string paramName)
    {
        if (value.HasValue)
            ThrowIfOutOfRange(value.Value, minimum, maximum, paramName);
    }

    public static void ThrowIfFalse(bool condition, Exception exception)
    {
        if (!condition)
            throw exception;
    }

    public static void ThrowIfTrue(bool condition, Exception exception)
    {
        if (condition)
            throw exception;
    }
}
