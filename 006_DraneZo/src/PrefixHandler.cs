/*
 * Claims names that start with the looked-up prefix, and registers under that key in Load, where a
 * duplicate key makes Dictionary.Add throw. Parsing reads every source item inside a resolver
 * scope and binds the trailing ones.
 */
using System;
using System.Collections.Generic;

internal sealed class PrefixHandler : ParserBase2
{
    public override bool CanParse(string name)
    {
        return name.StartsWith(StringTable5.Lookup(-844749368));
    }

    public override CommandResult ParseCore(string name)
    {
        Resolver.BeginScope();
        var loadSelectables = Source.ReadAll();

        var items = TextUtils.TakeTrailingItems(loadSelectables);

        var fontData = Resolver.Bind(items);

        Resolver.EndScope();

        // Keeps the name without its first eight characters and leading whitespace.
        SetCurrentName(name.Substring(8).TrimStart());

        return fontData;
    }

    internal override void Load(Dictionary<string, ParserBase2> decodeFiltersNames)
    {
        decodeFiltersNames.Add(StringTable5.Lookup(-844749368), this);
    }
}
