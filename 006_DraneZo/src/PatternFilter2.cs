/*
 * Holds a regular expression pattern with its RegexOptions and renders it as delimited text with
 * flag letters. The constructor starts from ECMAScript and adds Multiline and IgnoreCase as asked;
 * ToRegex builds a new Regex from both on each call.
 */
using System;
using System.Text.RegularExpressions;

/// <summary>
/// Summary description for RegularExpression.
/// </summary>
[Serializable]
internal sealed class PatternFilter2 : ScriptValue
{

    public PatternFilter2(string pattern, bool global, bool ignoreCase, bool multiLine, ScriptValue parent)
        : base(parent)
    {
        // .NET only lets ECMAScript combine with IgnoreCase, Multiline and Compiled; any other
        // option would make the Regex constructor throw.
        options = System.Text.RegularExpressions.RegexOptions.ECMAScript;
        if (multiLine)
        {
            options |= System.Text.RegularExpressions.RegexOptions.Multiline;
        }

        if (ignoreCase)
        {
            options |= System.Text.RegularExpressions.RegexOptions.IgnoreCase;
        }

        patternText = pattern;

    }

    public bool IsEmpty()
    {
        // Reads a named property of this value, not the options; ToString uses it for the g
        // letter.
        return this[StringDecoder2.GetString(1580225143)].IsTruthy();
    }

    public bool HasIgnoreCase()
    {
        return (options & System.Text.RegularExpressions.RegexOptions.IgnoreCase) == System.Text.RegularExpressions.RegexOptions.IgnoreCase;
    }

    public bool HasMultiline()
    {
        return (options & System.Text.RegularExpressions.RegexOptions.Multiline) == System.Text.RegularExpressions.RegexOptions.Multiline;
    }

    public string GetPattern()
    {
        return patternText;
    }

    public Regex ToRegex()
    {
        // An invalid pattern throws ArgumentException here, not in the constructor.
        return new Regex(patternText, options);
    }

    public RegexOptions GetOptions()
    {
        return options;
    }

    public override object GetValue()
    {
        return null;
    }

    public override string ToText()
    {
        return StringDecoder2.GetString(1580711127) + patternText.ToString() + StringDecoder2.GetString(1580711127);
    }

    public override string ToString()
    {
        // Flags follow in g, i, m order; e.g. pattern a+ with IgnoreCase and Multiline and IsEmpty
        // false gives the delimited a+ followed by "im".
        return StringDecoder2.GetString(1580711127) + patternText.ToString() + StringDecoder2.GetString(1580711127) + (IsEmpty() ? "g" : string.Empty) + (HasIgnoreCase() ? "i" : string.Empty) + (HasMultiline() ? "m" : string.Empty);
    }

    private string patternText;

    private RegexOptions options;

    public override string GetLabel()
    {
        return "spans";
    }
}
