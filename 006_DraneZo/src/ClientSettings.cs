/*
 * Holds six settings values behind plain getters and setters, plus one static instance that other
 * code stores with SetCurrent and reads with GetCurrent. FormatEndpoint turns an input string into
 * an endpoint. TrimTrailingHash cuts the last 32 characters, BuildPathSegment matches the rest
 * against a pattern and formats its two groups, and that segment replaces a placeholder in the
 * current instance's host. FormatEndpoint reads GetCurrent() rather than this instance, so
 * SetCurrent must have been called first, or the call throws a NullReferenceException.
 */
#nullable disable
using System;
using System.Text.RegularExpressions;

internal sealed class ClientSettings
{
    private string host;
    private string token;
    private string scope;
    private string region;
    private int timeout;
    private string label;
    private static ClientSettings current;
    public string prefix = StringDecoder2.GetString(1579551168);

    public ClientSettings()
    {
        // Every new instance starts with a timeout of 300000; callers change it with SetTimeout.
        SetTimeout(300000);
    }

    internal string GetHost()
    {
        return host;
    }

    internal void SetHost(string a)
    {
        host = a;
    }

    internal string GetToken()
    {
        return token;
    }

    internal void SetToken(string a)
    {
        token = a;
    }

    internal string GetScope()
    {
        return scope;
    }

    internal void SetScope(string a)
    {
        scope = a;
    }

    internal string GetRegion()
    {
        return region;
    }

    internal void SetRegion(string a)
    {
        region = a;
    }

    internal int GetTimeout()
    {
        return timeout;
    }

    internal void SetTimeout(int a)
    {
        timeout = a;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string a)
    {
        label = a;
    }

    internal static ClientSettings GetCurrent()
    {
        return current;
    }

    internal static void SetCurrent(ClientSettings a)
    {
        current = a;
    }

    internal string FormatEndpoint(string a)
    {
        string trimmed = TrimTrailingHash(a);
        // On null or unmatched input the segment is the same StringDecoder2 key that is replaced
        // below, so the host's placeholder is left as it was.
        string path = BuildPathSegment(trimmed);
        string endpoint = GetCurrent().GetHost().Replace(StringDecoder2.GetString(1579551190), path) + StringDecoder2.GetString(1579551201);
        if (!endpoint.EndsWith(StringDecoder2.GetString(1580711127), StringComparison.Ordinal))
        {
            return endpoint;
        }
        // Only the last character is dropped, and only when the built endpoint ends with the
        // checked string.
        return endpoint.Substring(0, endpoint.Length - 1);
    }

    private string BuildPathSegment(string a)
    {
        if (a == null)
        {
            return StringDecoder2.GetString(1579551190);
        }
        // Group 1 is used as is, and group 2 goes through StripSeparators before both fill the
        // format string.
        Match match = Regex.Match(a, StringDecoder2.GetString(1579551221));
        if (!match.Success)
        {
            return StringDecoder2.GetString(1579551190);
        }
        string first = match.Groups[1].Value;
        string second = match.Groups[2].Value;
        return string.Format(StringDecoder2.GetString(1580364280), first, StripSeparators(second));
    }

    private static string StripSeparators(string a)
    {
        if (string.IsNullOrEmpty(a))
        {
            // A null or empty group 2 is replaced by a fixed string instead of being left blank.
            return StringDecoder2.GetString(1579551151);
        }
        return a.Replace(StringDecoder2.GetString(1580470449), string.Empty);
    }

    public string TrimTrailingHash(string a)
    {
        if (string.IsNullOrEmpty(a))
        {
            return null;
        }
        // Example: a 40-character input keeps its first 8 characters. Any input of 32 characters
        // or fewer gives null, which BuildPathSegment turns into the fallback.
        int length = a.Length - 32;
        if (length <= 0)
        {
            return null;
        }
        return a.Substring(0, length);
    }
}
