/*
 * Parser for one command prefix. CanParse matches the prefix against the lowercased value, and
 * ParseCore enables the resolver and stores the rest of the value as the current name.
 */
using System;
using System.Collections.Generic;

internal sealed class ProtocolHandler : ParserBase2
{
    public override CommandResult ParseCore(string value)
    {
        this.Resolver.SetEnabled(true);
        // Drops the first four characters; a shorter value throws ArgumentOutOfRangeException.
        SetCurrentName(value.Substring(4));
        return null;
    }

    public sealed override bool CanParse(string value)
    {
        return value.ToLower().StartsWith(StringTable5.Lookup(-843788125));
    }

    internal override void Load(Dictionary<string, ParserBase2> handlers)
    {
        handlers.Add(StringTable5.Lookup(-843788125), this);
    }
}
