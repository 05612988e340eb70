/*
 * Returns true with a parsed Guid only when the text is non-empty and matches the table pattern;
 * otherwise the result is Guid.Empty.
 */
using System;
using System.Text.RegularExpressions;

internal static class GuidValidator
{
	public static bool TryParseGuid(string value, out Guid guid)
	{
		guid = Guid.Empty;
		if (System.String.IsNullOrEmpty(value))
		{
			return false;
		}

		Regex regex = new Regex(StringTable.GetString2(-231295465));
		Match match = regex.Match(value);
		if (match.Success)
		{
			guid = new Guid(value);
			return true;
		}
		return false;
	}
}
