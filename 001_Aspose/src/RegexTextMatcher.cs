/*
 * Tests whether a regular expression, case-insensitive on request, matches anywhere in a string;
 * an invalid pattern throws when the matcher is built.
 */
using System.Text.RegularExpressions;

internal sealed class RegexTextMatcher : IComparableName
{
	private readonly Regex regex;

	public RegexTextMatcher(string pattern, bool caseSensitive)
	{
		RegexOptions regexOptions = RegexOptions.None;
		if (!caseSensitive)
		{
			regexOptions |= RegexOptions.IgnoreCase;
		}
		regex = new Regex(pattern, regexOptions);
	}

	public bool Matches(string s)
	{
		return regex.IsMatch(s);
	}
}
