/*
 * Thin wrappers over culture-sensitive string comparison that turn Compare results into equality
 * checks or a string-sort order.
 */
using System.Globalization;

internal static class StringCompare
{
    /// <summary>
    /// Compares length characters starting at each index using the current culture, and is true
    /// when they compare equal.
    /// </summary>
    public static bool RegionMatches(string source, int sourceIndex, string target, int targetIndex, int length)
    {
        return string.Compare(source, sourceIndex, target, targetIndex, length) == 0;
    }

    public static bool EqualsIgnoreCase(string first, string second)
    {
        return string.Compare(first, second, true) == 0;
    }

    public static int CompareCulture(string first, string second)
    {
        CompareInfo compareInfo = CultureInfo.CurrentCulture.CompareInfo;
        // StringSort treats hyphens and apostrophes like other symbols instead of giving them
        // reduced weight.
        return compareInfo.Compare(first, second, CompareOptions.StringSort);
    }
}
