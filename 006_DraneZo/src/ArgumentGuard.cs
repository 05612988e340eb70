/*
 * Static guards that throw ArgumentNullException on a null object, or ArgumentException on a null
 * or empty string or on a float at or below zero; a NaN float passes.
 */
using System;



internal static class ArgumentGuard
{
    public static void ThrowIfNull(object value, string paramName)
    {
        if (value == null)
        {
            throw new ArgumentNullException(paramName);
        }
    }

    public static void ThrowIfNullOrEmpty(string value, string paramName)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentException(paramName);
        }
    }

    public static void ThrowIfNotPositive(float value, string paramName)
    {
        if (value <= 0f)
        {
            throw new ArgumentException(paramName);
        }
    }
}
