/*
 * Maps a one-character pattern, or a two-character pattern ending in '*', to a resource string;
 * otherwise returns empty.
 */
using System.Text;


internal static class WildcardHelper
{
	public static string ClassifyWildcard(StringBuilder pattern)
	{
		if (pattern.Length == 1)
		{
			return StringResources.StringResource43;
		}
		else if (pattern.Length == 2 && pattern[1] == '*')
		{
			return StringResources.StringResource45;
		}

		return string.Empty;
	}
}
