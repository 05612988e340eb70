using System;
using System.Globalization;

internal static class NumberParser4
{
    /// <summary>
    /// Tries to convert the specified string representation of an object to its object equivalent.
    /// </summary>
    /// <param name="s">
    /// The String representation of the object</param>
    /// <returns>
    /// An object which equivalents to the specified String.</returns>
    public static Object ParseNumber(String s)
    {
        if (s == null || s.Trim().Length == 0)
            return null;
        Object result = default;
        try
        {
            Object value = Single.Parse(s, NumberStyles.Any, CultureInfo.InvariantCulture);
            result = value;
        }
        catch
        {
            Object value = null;
            result = value;
        }

        return result;
    }
}
