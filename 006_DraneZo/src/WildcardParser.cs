/*
 * Maps a one-character pattern, or a two-character one ending in '*', to a string resource.
 * Anything else, including an empty pattern, gives an empty string.
 */
using System.Text;

internal static class WildcardParser
{
	public static string ParseWildcard(StringBuilder pattern)
	{
		if (pattern.Length == 1)
		{
			return StringResources.StringResource47;
		}
		if (pattern.Length == 2 && pattern[1] == '*')
		{
			return StringResources.StringResource49;
		}
		return string.Empty;
	}
}
