/*
 * Matches file paths against a case-insensitive regex built from a path pattern, and Mode can
 * invert the result. SetPath must run before any Matches call, because it creates the regex. Paths
 * from FileEntry have their forward slashes turned into backslashes, and a pattern without a
 * backslash is tested against the file name alone.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class PathFilter : SelectorBase
{
    private Regex regex;
    private string patternText;
    internal ComparisonOperator2 Mode;
    private string filterPath;

    internal void SetPath(string path)
    {
        // An existing directory is wrapped in extra text from StringTable2 before escaping; any
        // other path is used as given.
        if (Directory.Exists(path))
        {
            filterPath = StringTable2.fmp(1901446040) + path + StringTable2.fmp(1901446019);
        }
        else
        {
            filterPath = path;
        }
        patternText = StringTable2.fmp(1901446028)
            + Regex.Escape(filterPath)
                .Replace(StringTable2.fmp(1901446068), StringTable2.fmp(1901446053))
                .Replace(StringTable2.fmp(1901445955), StringTable2.fmp(1901445964))
                .Replace(StringTable2.fmp(1901446015), StringTable2.fmp(1901445990))
                .Replace(StringTable2.fmp(1901445905), StringTable2.fmp(1901445912))
            + StringTable2.fmp(1901557613);
        regex = new Regex(patternText, RegexOptions.IgnoreCase);
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringTable2.fmp(1901445894));
        builder.Append(EnumDescriptions.GetDescription(Mode)).Append(StringTable2.fmp(1901445938)).Append(filterPath).Append('\'');
        return builder.ToString();
    }

    internal override bool Matches(string path)
    {
        return MatchesPath(path);
    }

    private bool MatchesPath(string path)
    {
        string candidate = filterPath.IndexOf('\\') == -1 ? Path.GetFileName(path) : path;
        bool matched = regex.IsMatch(candidate);
        // Any mode other than EqualTo inverts the result, so a path that matches is rejected.
        if (Mode != ComparisonOperator2.EqualTo)
        {
            matched = !matched;
        }
        return matched;
    }

    internal override bool Matches(FileEntry entry)
    {
        string path = entry.mtn().Replace('/', '\\');
        return MatchesPath(path);
    }
}
