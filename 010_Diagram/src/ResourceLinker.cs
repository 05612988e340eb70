using System;
using System.Text.RegularExpressions;

/// <summary>
/// Holds link settings plus a static shared instance. ResolveLink drops a 32-character suffix from
/// a location and turns the rest into a "testVal_" page name. It then puts that name in place of a
/// table-supplied placeholder in the shared instance's BaseUrl.
/// </summary>
internal sealed class ResourceLinker
{
    public string Prefix = "Web_reffid _{0}_5a5948ad-954b-40eb-85b4-f879c69675a2.htm";

    private string baseUrl;

    private string cacheKey;

    private string region;

    private string template;

    private int timeout;

    private string label;

    private static ResourceLinker instance;

    public ResourceLinker()
    {
        // Timeout starts at 300000; the other settings, apart from Prefix, stay null until set.
        timeout = 300000;
    }

    public string BaseUrl()
    {
        return baseUrl;
    }

    public void BaseUrl(string value)
    {
        baseUrl = value;
    }

    public string CacheKey()
    {
        return cacheKey;
    }

    public void CacheKey(string value)
    {
        cacheKey = value;
    }

    public string Region()
    {
        return region;
    }

    public void Region(string value)
    {
        region = value;
    }

    public string Template()
    {
        return template;
    }

    public void Template(string value)
    {
        template = value;
    }

    public int Timeout()
    {
        return timeout;
    }

    public void Timeout(int value)
    {
        timeout = value;
    }

    public string Label()
    {
        return label;
    }

    public void Label(string value)
    {
        label = value;
    }

    public static ResourceLinker Instance()
    {
        return instance;
    }

    public static void Instance(ResourceLinker value)
    {
        instance = value;
    }

    internal string ResolveLink(string location)
    {
        string result = TrimKeySuffix(location);
        string arg = FormatKey(result);
        // This uses the shared Instance rather than this object, so Instance must already be set
        // with a non-null BaseUrl.
        string text = Instance().BaseUrl().Replace(StringTable.GetString2(-231296491), arg);
        // A trailing NUL is added only when missing: "abc" becomes "abc\0", while "abc\0" stays as
        // it is.
        string text2 = text + "\0";
        if (text2.EndsWith("\0\0", StringComparison.Ordinal))
        {
            return text2.Substring(0, text2.Length - 1);
        }

        return text2;
    }

    private string FormatKey(string name)
    {
        if (name == null)
        {
            // Returning the placeholder itself means the later Replace leaves BaseUrl unchanged
            // when the key is null or does not match.
            return StringTable.GetString2(-231296491);
        }

        // Group 1 lazily takes the prefix, and group 2 takes the text from the first "{" to a
        // final "}". For example, "ab{cd}" gives "abtestVal_cd}.htm".
        Match match = Regex.Match(name, "^(.*?)({.*})$");
        if (!match.Success)
        {
            return StringTable.GetString2(-231296491);
        }
        
        string text = match.Groups[1].Value;
        string input = match.Groups[2].Value;
        string result = string.Format("{0}testVal_{1}.htm", text, StripBraces(input));
        return result;
    }

    private static string StripBraces(string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            return name.Replace("{", string.Empty);
        }

        return "Unknown";
    }

    public string TrimKeySuffix(string location)
    {
        if (string.IsNullOrEmpty(location))
        {
            return null;
        }
        
        int length = location.Length;
        // A 40-character location keeps its first 8 characters; a location of 32 characters or
        // fewer yields null.
        int num = length - 32;
        if (num <= 0)
        {
            return null;
        }
        
        return location.Substring(0, num);
    }
}
