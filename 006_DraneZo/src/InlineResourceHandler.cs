/*
 * Parser for inputs that start with a fixed prefix, which it registers itself under in a parser
 * dictionary. Parsing first calls a context method, then passes on the text after the first 11
 * characters, trimmed after a marker, and returns null.
 */
using System.Collections.Generic;

internal sealed class InlineResourceHandler : LocalizedParser
{
    public override bool CanParse(string a) => a.StartsWith(StringDecoder2.GetString(1580711565));

    public override ParseResult Parse(string a)
    {
        Context.__nfd320eaaa4678ac6bb326c84();
        // Substring(11) needs at least 11 characters, and a shorter input throws
        // ArgumentOutOfRangeException.
        __n323eae652a9aad5cdad4f7da(LayoutUtils.TrimAfterMarker(a.Substring(11)));
        return null;
    }

    internal override void __n4deed728285d7e8fddd012cd(Dictionary<string, LocalizedParser> v) => v.Add(StringDecoder2.GetString(1580711565), (LocalizedParser)this);
}
