/*
 * Parses a prefixed reference token into a CommandResult and stores it as the resolver's current
 * result. While recording or collecting, it is also added to the collected results. The text after
 * the closing brace becomes the current name.
 */
using System;
using System.Collections.Generic;

internal sealed class ReferenceTokenParser : ParserBase2
{
    public override bool CanParse(string text)
    {
        return text.StartsWith(StringTable5.Lookup(-843776350));
    }

    public override CommandResult ParseCore(string text)
    {
        // Skips a fixed 8 characters, or 9 when the second marker appears anywhere in the text;
        // that marker also makes the reference relative.
        string body = text.Substring(8);
        bool isRelative = false;
        if (text.Contains(StringTable5.Lookup(-844755688)))
        {
            body = text.Substring(9);
            isRelative = true;
        }

        CommandResult result;
        // Without a closing brace, IndexOf returns -1 and Substring throws. One or two
        // comma-separated arguments are accepted, but only the first is parsed, using float.Parse
        // with the current culture.
        int end = body.IndexOf('}');
        string arguments = body.Substring(0, end).Trim();
        string[] parts = arguments.Split(new char[] { ',' });
        parts = TextUtils.RemoveEmptyStrings(parts);

        switch (parts.Length)
        {
            case 1:
            case 2:
                float value = float.Parse(parts[0]);
                result = Resolver.CreateReference(value, Resolver.GetCurrentTarget(), isRelative);
                break;
            default:
                throw new ArgumentException(StringTable5.Lookup(-843776332));
        }

        Resolver.SetResults(TextUtils.WrapInList(result));
        if (Resolver.IsRecording() || Resolver.IsCollecting())
        {
            Resolver.GetCollectedResults().Add(result);
        }

        SetCurrentName(TextUtils.TrimBeforeSuffix(text.Substring(text.IndexOf('}') + 1)));
        return null;
    }

    internal override void Load(Dictionary<string, ParserBase2> parsers)
    {
        parsers.Add(StringTable5.Lookup(-843776350), this);
    }
}
