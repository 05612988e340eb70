using System;
using System.Text.RegularExpressions;

/// <summary>
/// Holds connection settings, a 300000 timeout (five minutes if read as milliseconds) and a static
/// shared instance. BuildUrl drops the input's last 32 characters and turns two regex groups into a
/// path segment. It substitutes that segment into the shared instance's base URL, appends a suffix
/// and removes one trailing character when the result ends with a given string. SetInstance must
/// have been called with a base URL set before BuildUrl is used.
/// </summary>
internal sealed class ServerConfig
{
    private string baseUrl;

    private string apiKey;

    private string userAgent;

    private string referrer;

    private int timeout;

    private string token;

    public string ServiceUrl = StringTable5.Lookup(-843610675);

    public ServerConfig() {
        SetTimeout(5 * 1000 * 60);
    }

    internal string GetBaseUrl() {return baseUrl;}

    internal void SetBaseUrl(string value) {baseUrl = value;}

    internal string GetApiKey() {return apiKey;}

    internal void SetApiKey(string value) {apiKey = value;}

    internal string GetUserAgent() {return userAgent;}

    internal void SetUserAgent(string value) {userAgent = value;}

    internal string GetReferrer() {return referrer;}

    internal void SetReferrer(string value) {referrer = value;}

    internal int GetTimeout() {return timeout;}

    internal void SetTimeout(int value) {timeout = value;}

    internal string GetToken() {return token;}

    internal void SetToken(string value) {token = value;}

    /// <summary>
    /// Null until SetInstance is called.
    /// </summary>
    private static ServerConfig instance;

    internal static ServerConfig GetInstance() {return instance;}

    internal static void SetInstance(ServerConfig value) {instance = value;}

    /// <summary>
    /// Reads the base URL from the shared instance rather than from this object, so a null instance
    /// or base URL throws.
    /// </summary>
    internal string BuildUrl(string value) {
        string trimmed = TrimHashSuffix(value);
        string segment = BuildPathSegment(trimmed);
        string url = GetInstance().GetBaseUrl().Replace(StringTable5.Lookup(-843610657), segment) + StringTable5.Lookup(-843610642);
        if (url.EndsWith(StringTable5.Lookup(-844751364), StringComparison.Ordinal))
        {
            return url.Substring(0, url.Length - 1);
        }

        return url;
    }

    /// <summary>
    /// Null or non-matching input returns the same table string that BuildUrl replaces, so the base
    /// URL keeps that text unchanged.
    /// </summary>
    private string BuildPathSegment(string value) {
        if (value == null)
        {
            return StringTable5.Lookup(-843610657);
        }

        Match match = Regex.Match(value, StringTable5.Lookup(-843610638));
        if (!match.Success)
        {
            return StringTable5.Lookup(-843610657);
        }

        string first = match.Groups[1].Value;
        string second = match.Groups[2].Value;
        // Group 1 and group 2, with the prefix stripped from group 2, are formatted into the
        // segment.
        return string.Format(StringTable5.Lookup(-844903623), first, StripPrefix(second));
    }

    /// <summary>
    /// Null or empty input yields a fixed table string. Otherwise every occurrence of a table
    /// string is removed.
    /// </summary>
    private static string StripPrefix(string value) {
        if (string.IsNullOrEmpty(value))
        {
            return StringTable5.Lookup(-843610728);
        }

        string result = value.Replace(StringTable5.Lookup(-844778208), string.Empty);
        return result;
    }

    /// <summary>
    /// Drops the last 32 characters and returns null for null, empty or inputs of 32 characters or
    /// fewer. Example: a 40-character input keeps its first 8 characters.
    /// </summary>
    public string TrimHashSuffix(string value) {
        if (string.IsNullOrEmpty(value))
        {
            return null;
        }

        int length = value.Length - 32;
        if (length <= 0)
        {
            return null;
        }

        return value.Substring(0, length);
    }
}
