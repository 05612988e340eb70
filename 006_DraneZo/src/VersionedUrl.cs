/*
 * Splits a URL into a base part and an integer version found by versionPattern, matched ignoring
 * case. If there is no match, or the captured group does not parse as an int, version is 0, the
 * base is the whole URL and IsMarked returns true.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

internal sealed class VersionedUrl
{
	private readonly string fullUrl;

	private readonly string baseUrl;

	private readonly int version;

	private readonly bool marked = true;

	private static string versionPattern = StringTable.agcb(1671206646);

	internal VersionedUrl(string url)
	{
		StringUtils.ayky(url, StringTable.agcb(1671410943));
		fullUrl = url;
		baseUrl = fullUrl;
		version = 0;
		Match match = Regex.Match(fullUrl, versionPattern, RegexOptions.IgnoreCase);
		if (match.Success && int.TryParse(match.Groups[StringTable.agcb(1671142635)].Captures[0].Value, out version))
		{
			// The base ends one character before the last occurrence of the version wrapped in its
			// delimiter strings.
			baseUrl = fullUrl.Substring(0, fullUrl.LastIndexOf(StringTable.agcb(1671166207) + match.Groups[StringTable.agcb(1671142635)].Captures[0].Value + StringTable.agcb(1671165401), StringComparison.OrdinalIgnoreCase) - 1);
			marked = fullUrl.ToLowerInvariant().Contains(StringTable.agcb(1671206651));
		}
	}

	internal string GetBaseUrl()
	{
		return baseUrl;
	}

	internal int GetVersion()
	{
		return version;
	}

	internal string GetUrl()
	{
		return fullUrl;
	}

	internal bool IsMarked()
	{
		return marked;
	}
}
