/*
 * Thin static wrappers over framework string comparison, splitting and joining, turning comparison
 * results into booleans where needed.
 */
using System;

[NameHint("Manual porting by design.")]
internal sealed class StringHelper
{
    /// <summary>
    /// The private constructor blocks instances, since every member is static.
    /// </summary>
    private StringHelper()
    {
    }

    public static bool EqualsSegment(string first, int firstIndex, string second, int secondIndex, int length)
    {
        // Equal when the length characters starting at each index compare as zero under the
        // current culture.
        return string.Compare(first, firstIndex, second, secondIndex, length) == 0;
    }

    public static bool EqualsIgnoreCase(string first, string second)
    {
        return string.Compare(first, second, ignoreCase: true) == 0;
    }

    public static int CompareCurrentCulture(string first, string second)
    {
        System.Globalization.CompareInfo compareInfo = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
        // StringSort orders hyphens and apostrophes as ordinary symbols rather than weighting them
        // lightly.
        return compareInfo.Compare(first, second, System.Globalization.CompareOptions.StringSort);
    }

    public static string[] SplitByAny(string text, string[] separators)
    {
        return text.Split(separators, StringSplitOptions.None);
    }

    public static string[] SplitWithEmptyOption(string text, string[] separators, int option)
    {
        // Only 0 keeps empty entries, so "a,,b" split on "," gives three items; any other value
        // gives two.
        if (option == 0)
        {
            return text.Split(separators, StringSplitOptions.None);
        }

        return text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
    }

    public static string JoinWith(string separator, string[] values)
    {
        return string.Join(separator, values);
    }
}
