/*
 * Handles lines that start, ignoring case, with one fixed prefix, under which it also registers
 * itself: parsing sets a Context flag, passes on the text after the first four characters and
 * returns null.
 */
using System.Collections.Generic;

internal sealed class AtRuleHandler : LocalizedParser
{
    public override ParseResult Parse(string line)
    {
        Context.__n245f74fc5e182266890ff971(true);
        __n323eae652a9aad5cdad4f7da(line.Substring(4));
        return null;
    }

    public sealed override bool CanParse(string line)
    {
        return line.ToLower().StartsWith(StringDecoder2.GetString(1579506418));
    }

    internal override void __n4deed728285d7e8fddd012cd(Dictionary<string, LocalizedParser> parsers)
    {
        parsers.Add(StringDecoder2.GetString(1579506418), this);
    }
}
