/*
 * Picks a tag from the builder's length: bel.atbk for one character, bel.atbw for two ending in
 * 'P', otherwise empty.
 */
using System.Text;

internal static class PathHelper
{
    public static string GetKindTag(StringBuilder builder)
    {
        if (builder.Length == 1)
        {
            return bel.atbk;
        }

        if (builder.Length == 2 && builder[1] == 'P')
        {
            return bel.atbw;
        }

        return string.Empty;
    }
}
