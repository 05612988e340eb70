using System.Globalization;

internal static class StringCompareHelper{

    /// <summary>
    /// Determines whether the specified substrings are equal, using the current culture.
    /// </summary>
    public static bool EqualsSubstring(string strA, int indexA, string strB, int indexB, int length){
        // The comparison is culture-sensitive, per string.Compare, so equality is linguistic
        // rather than ordinal.
        return string.Compare(strA, indexA, strB, indexB, length) == 0;
    }
    /// <summary>
    /// Determines whether two strings are equal, ignoring case.
    /// </summary>
    public static bool EqualsIgnoreCase(string strA, string strB){
        return string.Compare(strA, strB, true) == 0;
    }

    /// <summary>
    /// StringSort orders hyphens and apostrophes before alphanumerics instead of ignoring them.
    /// </summary>
    public static int CompareCulture(string strA, string strB){
        CompareInfo compareInfo = CultureInfo.CurrentCulture.CompareInfo;
        return compareInfo.Compare(strA, strB, CompareOptions.StringSort);
    }
}
