/*
 * Extension methods on ArraySlice for element-wise equality, whitespace trimming and testing, and
 * char comparison under a StringComparison.
 */
using System;

internal static class SpanExtensions
{
    /// <summary>
    /// Slices of different lengths fail at once. Otherwise each pair is compared with IEquatable
    /// Equals, so two empty slices are equal.
    /// </summary>
    public static bool EqualsSequence<T>(this ArraySlice<T> first, ArraySlice<T> second) where T : IEquatable<T>
    {
        int num = first.GetLength();
        int num2 = second.GetLength();
        if (num != num2)
        {
            return false;
        }
        for (int i = 0; i < num; i++)
        {
            if (!first[i].Equals(second[i]))
            {
                return false;
            }
        }
        return true;
    }

    public static ArraySlice<char> TrimWhitespace(this ArraySlice<char> slice)
    {
        return slice.TrimLeadingWhitespace().TrimTrailingWhitespace();
    }

    /// <summary>
    /// Stops at the first non-whitespace char. An all-whitespace slice yields an empty slice
    /// starting at its length.
    /// </summary>
    public static ArraySlice<char> TrimLeadingWhitespace(this ArraySlice<char> slice)
    {
        int i;
        for (i = 0; i < slice.GetLength(); i++)
        {
            if (!char.IsWhiteSpace(slice[i]))
            {
                break;
            }
        }
        return slice.Slice(i);
    }

    /// <summary>
    /// Starts at the last index. For an empty or all-whitespace slice, num ends at -1, which gives
    /// Slice(0, 0).
    /// </summary>
    public static ArraySlice<char> TrimTrailingWhitespace(this ArraySlice<char> slice)
    {
        int num = slice.GetLength() - 1;
        while (num >= 0 && char.IsWhiteSpace(slice[num]))
        {
            num--;
        }
        return slice.Slice(0, num + 1);
    }

    /// <summary>
    /// Returns true for an empty slice.
    /// </summary>
    public static bool IsAllWhitespace(this ArraySlice<char> slice)
    {
        for (int i = 0; i < slice.GetLength(); i++)
        {
            if (!char.IsWhiteSpace(slice[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Ordinal compares the elements directly. OrdinalIgnoreCase checks the lengths and then
    /// upper-cases each pair invariantly, so abc equals ABC. Any other comparison converts both
    /// slices with ToString and uses string.Equals.
    /// </summary>
    public static bool EqualsWithComparison(this ArraySlice<char> first, ArraySlice<char> second, StringComparison comparison)
    {
        if (comparison != StringComparison.Ordinal)
        {
            if (comparison != StringComparison.OrdinalIgnoreCase)
            {
                return first.ToString().Equals(second.ToString(), comparison);
            }
            if (first.GetLength() != second.GetLength())
            {
                return false;
            }
            return SpanExtensions.EqualsIgnoreCase(first, second);
        }
        else
        {
            ArraySlice<char> a2 = first;
            ArraySlice<char> b2 = second;
            return SpanExtensions.EqualsSequence(a2, b2);
        }
    }

    /// <summary>
    /// Assumes equal lengths, which EqualsWithComparison checks first, because second is indexed up
    /// to the length of first.
    /// </summary>
    private static bool EqualsIgnoreCase(ArraySlice<char> first, ArraySlice<char> second)
    {
        for (int i = 0; i < first.GetLength(); i++)
        {
            if (char.ToUpperInvariant(first[i]) != char.ToUpperInvariant(second[i]))
            {
                return false;
            }
        }
        return true;
    }
}
