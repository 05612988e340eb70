/*
 * Picks a resource string by the prefix's length and second character, otherwise returning empty.
 */
using System.Text;
internal static class PrefixParser
{
	public static string ParsePrefix(StringBuilder prefix)
	{
		if (prefix.Length == 1)
		{
			return StringResources.StringResource23;
		}
		if (prefix.Length == 2 && prefix[1] == 'P')
		{
			return StringResources.StringResource35;
		}
		return string.Empty;
	}
}
