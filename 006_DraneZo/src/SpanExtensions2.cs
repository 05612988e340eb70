/*
 * Provides span-style helpers for ArraySlice: element-wise equality, whitespace trimming with
 * char.IsWhiteSpace that returns narrower slices instead of new strings, and comparison under a
 * StringComparison. The ordinal modes compare character by character, and the other modes fall
 * back to string comparison.
 */
using System;

internal static class SpanExtensions2
{

    public static bool EqualsSequence<T>(this ArraySlice<T> a, ArraySlice<T> b)where T : IEquatable<T>
    {
        // Slices of different lengths never match, and two empty slices compare equal.
        int lengthA = a.Length();int lengthB = b.Length();if (lengthA != lengthB)
        {
            return false;
        }

        for (int i = 0; i < lengthA; i++)
        {
            if (!a[i].Equals(b[i]))
            {
                return false;
            }
        }
        return true;
    }

    public static ArraySlice<char> TrimSpaces(this ArraySlice<char> a)
    {
        // For example, " ab " loses index 0 in TrimStart, then TrimEnd stops at index 1 and keeps
        // Slice(0, 2), which is "ab".
        return TrimEnd(TrimStart(a));
    }

    public static ArraySlice<char> TrimStart(this ArraySlice<char> a)
    {
        int start = 0;
        for (; start < a.Length(); start++)
        {
            if (!char.IsWhiteSpace(a[start]))
            {
                break;
            }

        }
        // For an all-whitespace slice, start reaches Length and the result is an empty slice.
        return a.Slice(start);
    }

    public static ArraySlice<char> TrimEnd(this ArraySlice<char> a)
    {
        int end = a.Length()- 1;
        for (; end >= 0; end--)
        {
            if (!char.IsWhiteSpace(a[end]))
            {
                break;
            }

        }
        // If every character is whitespace, end is -1, so Slice(0, 0) returns an empty slice.
        return a.Slice(0, end+ 1);
    }

    /// <summary>
    /// An empty slice counts as whitespace-only.
    /// </summary>
    public static bool IsWhiteSpaceOnly(this ArraySlice<char> a)
    {
        for (int i = 0; i < a.Length(); i++)
        {
            if (!char.IsWhiteSpace(a[i]))
            {
                return false;
            }

        }
        return true;
    }

    public static bool EqualsWith(this ArraySlice<char> a, ArraySlice<char> b, System.StringComparison comparison)
    {
        if (comparison == System.StringComparison.Ordinal)
        {
            return EqualsSequence(a, b);
        }

        if (comparison == System.StringComparison.OrdinalIgnoreCase)
        {
            if (a.Length() == b.Length())
            {
                return EqualsIgnoreCaseOrdinal(a, b);
            }

            return false;
        }

        // Culture-aware and other modes compare the ToString results of both slices with
        // string.Equals.
        return a.ToString().Equals(b.ToString(), comparison);
    }

    /// <summary>
    /// Requires b to be at least as long as a, which EqualsWith ensures by checking for equal
    /// lengths first; each pair of characters is compared after ToUpperInvariant.
    /// </summary>
    private static bool EqualsIgnoreCaseOrdinal(ArraySlice<char> a, ArraySlice<char> b)
    {
        for (int i = 0; i < a.Length(); i++)
        {
            if (char.ToUpperInvariant(a[i]) != char.ToUpperInvariant(b[i]))
            {
                return false;
            }

        }

        return true;
    }

}
