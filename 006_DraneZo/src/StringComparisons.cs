/*
 * Three thin wrappers over framework string comparison, each using the current culture: a
 * substring region equality test, a case-insensitive equality test and an ordering.
 */
using System.Globalization;
using System.Threading;

internal static class StringComparisons
{
    public static bool CompareRegion(string first, int firstIndex, string second, int secondIndex, int length)
    {
        string text = first;
        int num = firstIndex;
        string text2 = second;
        return string.Compare(text, num, text2, secondIndex, length) == 0;
    }

    public static bool EqualsIgnoreCase(string first, string second)
    {
        string strB = second;
        return string.Compare(first, strB, true) == 0;
    }

    public static int CompareCulture(string first, string second)
    {
        // StringSort treats hyphens and apostrophes as ordinary symbols that sort before
        // alphanumerics. The default word sort gives them special weight instead.
        CompareInfo compareInfo = Thread.CurrentThread.CurrentCulture.CompareInfo;
        return compareInfo.Compare(first, second, CompareOptions.StringSort);
    }
}
