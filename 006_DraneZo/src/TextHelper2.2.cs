/*
 * Static string checks: substring containment, made case-insensitive by upper-casing both strings,
 * and a test that a string has text.
 */
using System;

internal sealed class TextHelper2
{
    internal static bool ContainsText(string orig, string val_, bool ignoreCase)
    {
        if (ignoreCase) {
            return orig.ToUpper().Contains(val_.ToUpper());
        }

        return orig.Contains(val_);
    }

    internal static bool HasText(string s) {
        // Null and empty strings both count as having no text.
        return !String.IsNullOrEmpty(s);
    }
}
