/*
 * Compares stream objects according to their kind, and converts them to strings or integers with
 * fallback values instead of throwing on bad text.
 */
using System;

internal static class ExpressionHelper
{
    public static bool AreEqual(IStreamObject a, IStreamObject b)
    {
        // Returns false when either side is null, even when both are null.
        if (a == null || b == null)
            return false;
        // The checks run in this order: flags, then numbers within epsilon, then names and text by
        // string value. Only other kinds fall back to requiring the same runtime type and Equals.
        if (a is IFlagValue && b is IFlagValue)
            return ((IFlagValue)a).GetFlag() == ((IFlagValue)b).GetFlag();
        if (a is INumericValue && b is INumericValue)
            return CommonHelpers.IsWithinEpsilon(((INumericValue)a).Precision(), ((INumericValue)b).Precision());
        if ((a is INamedValue || a is ITextCursor) && (b is INamedValue || b is ITextCursor))
            return ToStringOrDefault(a, null) == ToStringOrDefault(b, null);
        if (a.GetType() != b.GetType())
            return false;
        return a.Equals((object)b);
    }

    public static string ToStringOrDefault(IStreamObject value, string defaultValue)
    {
        // A text cursor's token takes priority over ToString. Any exception thrown by ToString
        // returns defaultValue.
        ITextCursor cursor = value.GetEpg();
        if (cursor != null)
            return cursor.ReadToken();
        try
        {
            return value.ToString();
        }
        catch
        {
            return defaultValue;
        }
    }

    public static int ToInt32OrDefault(IStreamObject value, int defaultValue)
    {
        INumericValue number = value.GetSm();
        if (number != null)
            return Convert.ToInt32(number.Precision());
        // Only FormatException and OverflowException fall back, so "abc" or "99999999999" give
        // defaultValue; any other exception propagates.
        try
        {
            return Convert.ToInt32(value.ToString());
        }
        catch (FormatException)
        {
            return defaultValue;
        }
        catch (OverflowException)
        {
            return defaultValue;
        }
    }
}
