/*
 * Small inlined string helpers: membership tests that treat an IndexOf result of -1 as absent, and
 * a test of the first character.
 */
using System;
using System.Runtime.CompilerServices;

internal static class StringExtensions
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool ContainsChar(this string text, char value)
    {
        return !(text.IndexOf(value) == -1);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool StartsWithChar(this string text, char value)
    {
        // An empty string has no first character, so the method returns false instead of indexing
        // out of range.
        if (text.Length <= 0)
        {
            return false;
        }
        return text[0] == value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool ContainsText(this ArraySlice<string> items, string value)
    {
        return !(items.IndexOf(value) == -1);
    }
}
