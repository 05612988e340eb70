/*
 * Maps a one-character builder to StringResource01 and a two-character one ending in '*' to
 * StringResource02; anything else, including an empty builder, gives an empty string.
 */
using System.Text;

internal static class WildcardResolver
{
    public static string ResolveSpecifier(StringBuilder ascii)
    {
        if (ascii.Length == 1)
        {
            return StringResources.StringResource01;
        }

        if (ascii.Length == 2 && ascii[1] == '*')
        {
            return StringResources.StringResource02;
        }

        return string.Empty;
    }
}
