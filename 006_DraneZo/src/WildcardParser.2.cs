/*
 * One character maps to ContentKind.Single and two characters ending in '*' map to
 * ContentKind.Any; any other input, including empty input, gives an empty string.
 */
using System;

// ReSharper disable once All
internal static class WildcardParser
{
    public static string ParseWildcard(System.Text.StringBuilder input)
    {
        if (input.Length == 1)
        {
            return ContentKind.Single;
        }
        if (input.Length == 2)
        {
            if (input[1] == '*')
                return ContentKind.Any;
        }
        return string.Empty;
    }
}
