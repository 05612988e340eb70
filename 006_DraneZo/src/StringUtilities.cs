/*
 * Static string comparison helpers built on String.Compare and the current culture's CompareInfo.
 */
using System;

internal static class StringUtilities {
    public static bool RegionEquals(String string1, int offset1, String string2, int offset2, int length) {

        // Culture-sensitive and case-sensitive; zero means both substrings compare equal.
        return String.Compare(string1, offset1, string2, offset2, length) == 0;
    }
    public static bool EqualsIgnoreCase(String string1, String string2) {

        // Ignores case using the current culture's rules.
        return String.Compare(string1, string2, true) == 0;
    }
    public static int CompareCulture(System.String string1, System.String string2) {
        System.Globalization.CompareInfo compareInfo = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;

        // StringSort places nonalphanumeric symbols such as hyphens before alphanumeric
        // characters.
        return compareInfo.Compare(string1, string2, System.Globalization.CompareOptions.StringSort);
    }
}
