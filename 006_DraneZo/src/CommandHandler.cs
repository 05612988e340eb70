/*
 * Handles text that starts with a prefix from StringDecoder2: it resets the shared Context and
 * then passes the rest of the text, trimmed by LayoutUtils, to ApplyValue.
 */
using System.Collections.Generic;

internal sealed class CommandHandler : LocalizedParser
{
    public override bool CanParse(string text)
    {
        return text.StartsWith(StringDecoder2.GetString(1579453588));
    }

    public override ParseResult Parse(string text)
    {
        Context.Reset();
        // Skips the first nine characters. Parse always returns null.
        ApplyValue(LayoutUtils.TrimAfterMarker(text.Substring(9)));
        return null;
    }

    internal override void Register(Dictionary<string, LocalizedParser> parsers)
    {
        // The same decoded string is both the prefix to match and the dictionary key, so Add
        // throws if that key is already registered.
        parsers.Add(StringDecoder2.GetString(1579453588), this);
    }
}
