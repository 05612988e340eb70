using System.Globalization;

/// <summary>
/// Provided for internal purposes only.
/// </summary>
internal static class CharCasing
{
    /// <summary>
    /// Converts lowercase character to the uppercase equivalent.
    /// </summary>
    /// <param name="c">Lowercase character.</param>
    /// <returns>Uppercase character that is the equivalent of lowercase character.</returns>
    public static char ToUpperInvariant(char c)
    {
        return char.ToUpper(c, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Converts uppercase character to the lowercase equivalent.  
    /// </summary>
    /// <param name="c">Uppercase character.</param>
    /// <returns>lowercase character that is the equivalent of uppercase character.</returns>
    public static char ToLowerInvariant(char c)
    {
        return char.ToLower(c, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Private Use category, e.g. '\uf8ff'.
    /// </summary>
    /// <param name="c">The character.</param>
    public static bool IsPrivateUse(char c)
    {
        // Only single UTF-16 units are classified. A surrogate half gets the Surrogate category,
        // so supplementary private-use characters return false.
        return char.GetUnicodeCategory(c) == UnicodeCategory.PrivateUse;
    }
}
