/*
 * Helpers that test strings for blankness and for their first or last character, and wrap their
 * characters in ArraySlice or StringSegment views.
 */
using System;

internal static class StringSlices
{
    /// <summary>
    /// Null, empty and all-whitespace strings all count as blank. The scan stops at the first
    /// character that is not whitespace.
    /// </summary>
    public static bool IsBlank(this string str)
    {
        if (str == null)
            return true;
        for (int i = 0; i < str.Length; i++)
        {
            if (!char.IsWhiteSpace(str[i]))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Both edge tests return false for an empty string. A null receiver throws when Length is
    /// read.
    /// </summary>
    public static bool StartsWithChar(this string str, char c)
    {
        return (str.Length > 0) && (str[0] == c);
    }

    public static bool EndsWithChar(this string str, char c)
    {
        return (str.Length > 0) && (str[str.Length - 1] == c);
    }

    /// <summary>
    /// Every ToSpan overload wraps a new character array, so changes made through the slice never
    /// reach the string.
    /// </summary>
    public static ArraySlice<char> ToSpan(this string str)
    {
        char[] charArray2 = new char[str.Length];
        for (int i = 0; i < str.Length; i++)
        {
            charArray2[i] = str[i];
        }
        return new ArraySlice<char>(charArray2);
    }
    public static ArraySlice<char> ToSpan(this string str, int i, int i1)
    {
        return new ArraySlice<char>(str.ToCharArray(), i, i1);
    }
    /// <summary>
    /// Covers the rest of the string from index i, passing chs.Length - i as the third argument.
    /// </summary>
    public static ArraySlice<char> ToSpan(this string str, int i)
    {
        char[] chs = str.ToCharArray();
        return new ArraySlice<char>(chs, i, chs.Length - i);
    }


    public static StringSegment AsReader(this string str)
    {
        return new StringSegment(str);
    }
    public static StringSegment AsReader(this string str, int i, int i1)
    {
        return new StringSegment(str, i, i1);
    }
}
