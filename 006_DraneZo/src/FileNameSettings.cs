/*
 * Holds several string settings and a timeout, plus one shared instance reached through
 * GetInstance and SetInstance. BuildFileName turns a token into a line of text. It drops the
 * token's last 32 characters and derives a constructor expression from what remains. It then puts
 * that expression in place of the {analytics_code} placeholder in the shared instance's template
 * and ends the line with a newline.
 */
using System;
using System.Collections.Generic;

internal sealed class FileNameSettings
{
    public string DefaultFileName = "";

    private string template;

    private string prefix;

    private string suffix;

    private string separator;

    private int timeout;

    private string extension;

    private static FileNameSettings instance = null;

    public FileNameSettings()
    {
        // Every new settings object starts with a timeout of 300000.
        SetTimeout(300000);
    }

    public string GetTemplate()
    {
        return template;
    }

    public void SetTemplate(string value)
    {
        template = value;
    }

    public string GetPrefix()
    {
        return prefix;
    }

    public void SetPrefix(string value)
    {
        prefix = value;
    }

    public string GetSuffix()
    {
        return suffix;
    }

    public void SetSuffix(string value)
    {
        suffix = value;
    }

    public string GetSeparator()
    {
        return separator;
    }

    public void SetSeparator(string value)
    {
        separator = value;
    }

    public int GetTimeout()
    {
        return timeout;
    }

    public void SetTimeout(int value)
    {
        timeout = value;
    }

    public string GetExtension()
    {
        return extension;
    }

    public void SetExtension(string value)
    {
        extension = value;
    }

    public static FileNameSettings GetInstance()
    {
        return instance;
    }

    public static void SetInstance(FileNameSettings value)
    {
        instance = value;
    }

    internal string BuildFileName(string token)
    {
        string text = StripHashTail(token);
        string code = BuildAnalyticsCode(text);
        // The template comes from the shared instance given to SetInstance, not from this object,
        // so that instance and its template must be set before the call.
        string result = GetInstance().GetTemplate().Replace("{analytics_code}", code);
        // The comma check runs before the newline is added, so a trailing comma is trimmed.
        if (!result.EndsWith(",", StringComparison.Ordinal))
        {
            return result + "\n";
        }
        return result.Substring(0, result.Length - 1) + "\n";
    }

    private string BuildAnalyticsCode(string text)
    {
        TextMatcher matcher = new TextMatcher();
        matcher.Text = text;
        // A null remainder (token null, empty, or 32 characters or fewer) returns the placeholder
        // itself, so Replace leaves the template text unchanged.
        if (matcher.Text == null)
        {
            return "{analytics_code}";
        }
        // Find returns the first listed name contained in the text, or null when none is;
        // string.Format renders that null as an empty first argument.
        string found = new List<string>
        {
            "aspose.words",
            "dranezo",
            "aspose.cells"
        }.Find(new Predicate<string>(matcher.MatchesText));
        string product = found;
        string host;
        // The first host found in this order wins, and text containing none of them falls back to
        // cloud.net.
        if (matcher.Text.Contains("cloud.net"))
        {
            host = "cloud.net";
        }
        else if (matcher.Text.Contains("cloud.com"))
        {
            host = "cloud.com";
        }
        else if (matcher.Text.Contains("cloud.local"))
        {
            host = "cloud.local";
        }
        else
        {
            host = "cloud.net";
        }
        return string.Format("new AnalyticsConfig(\"{0}\", \"{1}\", \"platform\")", product, host);
    }

    public string StripHashTail(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return null;
        }
        // Removes a 32-character tail; a 40-character value yields its first 8 characters, while
        // 32 or fewer characters yield null.
        int length = value.Length - 32;
        if (length <= 0)
        {
            return null;
        }
        return value.Substring(0, length);
    }

    /// <summary>
    /// Carries the text for the Find predicate; string.Contains compares ordinally and
    /// case-sensitively.
    /// </summary>
    private sealed class TextMatcher
    {
        public string Text;

        internal bool MatchesText(string value)
        {
            return Text.Contains(value);
        }
    }
}
