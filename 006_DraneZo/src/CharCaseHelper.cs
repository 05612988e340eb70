/*
 * Wraps character case conversion in the invariant culture, and checks whether a character is in
 * the Unicode private use category.
 */
using System;

internal static class CharCaseHelper
{
    /// <summary>
    /// The invariant culture keeps results the same on every machine, whatever the current
    /// culture's casing rules, such as those for the Turkish dotted and dotless i.
    /// </summary>
    public static char ToUpperChar(char c)
    {
        return char.ToUpper(c, System.Globalization.CultureInfo.InvariantCulture);
    }
    public static char ToLowerChar(char c)
    {
        return char.ToLower(c, System.Globalization.CultureInfo.InvariantCulture);
    }


    /// <summary>
    /// Returns true only for characters whose Unicode category is PrivateUse.
    /// </summary>
    public static bool IsPrivateUseChar(char spchar)
    {
        return System.Char.GetUnicodeCategory(spchar) == System.Globalization.UnicodeCategory.PrivateUse;
    }
}
