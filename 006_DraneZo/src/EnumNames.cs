using System;

/// <summary>
/// Maps the six Category paper-size values to their lower-case names and back; the three methods
/// must list the same six names or a round trip fails.
/// </summary>
internal static class EnumNames
{
    /// <summary>
    /// Converts a Category value to its string name.
    /// </summary>
    /// <param name="category">Category value</param>
    /// <returns>String name of the value</returns>
    public static string ToName(Category category)
    {
        // Any Category value outside the six listed cases throws rather than returning a fallback
        // name.
        switch (category)
        {
            case Category.na_letter: return "na_letter";
            case Category.na_legal: return "na_legal";
            case Category.na_11x17: return "na_11x17";
            case Category.ansi_a: return "ansi_a";
            case Category.ansi_b: return "ansi_b";
            case Category.ansi_c: return "ansi_c";

            default: throw new ArgumentException("Unsupported value");
        }
    }

    /// <summary>
    /// Converts a string name to a Category value.
    /// </summary>
    /// <param name="value">String name of the value</param>
    /// <returns>True when the name is known</returns>
    public static bool TryParseName(string value, out Category category)
    {
        // Comparison is ordinal and case-sensitive, so "ANSI_A" is rejected here; use
        // TryParseNameIgnoreCase for mixed case.
        if (value == "na_letter")
        {
            category = Category.na_letter;
            return true;
        }
        else if (value == "na_legal")
        {
            category = Category.na_legal;
            return true;
        }
        else if (value == "na_11x17")
        {
            category = Category.na_11x17;
            return true;
        }
        else if (value == "ansi_a")
        {
            category = Category.ansi_a;
            return true;
        }
        else if (value == "ansi_b")
        {
            category = Category.ansi_b;
            return true;
        }
        else if (value == "ansi_c")
        {
            category = Category.ansi_c;
            return true;
        }
        // On failure the out value is still set, to na_letter, so callers must check the return
        // value rather than the category.
        category = Category.na_letter;
        return false;
    }

    /// <summary>
    /// Converts a string name to a Category value, ignoring case.
    /// </summary>
    /// <param name="value">String name of the value</param>
    /// <returns>True when the name is known</returns>
    public static bool TryParseNameIgnoreCase(string value, out Category category)
    {
        // ToLower uses the current culture and throws on a null value; every case label is
        // lower-case so only lower-cased input can match.
        switch (value.ToLower())
        {
            case "na_letter":
                {
                    category = Category.na_letter;
                    return true;
                }
            case "na_legal":
                {
                    category = Category.na_legal;
                    return true;
                }
            case "na_11x17":
                {
                    category = Category.na_11x17;
                    return true;
                }
            case "ansi_a":
                {
                    category = Category.ansi_a;
                    return true;
                }
            case "ansi_b":
                {
                    category = Category.ansi_b;
                    return true;
                }
            case "ansi_c":
                {
                    category = Category.ansi_c;
                    return true;
                }
        }
        // Unknown names leave na_letter in the out value, matching TryParseName.
        category = Category.na_letter;
        return false;
    }
}
