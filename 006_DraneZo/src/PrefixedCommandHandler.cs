/*
 * Handles strings that begin with one fixed marker and registers itself under that marker. Parsing
 * turns the context on when the source is disabled. It then applies the text after the first two
 * characters, cut by TrimAfterMarker, and returns null.
 */
using System;
using System.Collections.Generic;

internal sealed class PrefixedCommandHandler : LocalizedParser
{
    public override bool CanParse(string A)
    {
        var param = A;
        return param.StartsWith(StringDecoder2.GetString(1580669046));
    }

    public override ParseResult Parse(string fieldName)
    {
        if (!this.Source.IsEnabled())
            {
                this.Context.SetEnabled(true);
            }
        this.ApplyCommand(LayoutUtils.TrimAfterMarker(fieldName.Substring(2)));
        ParseResult HB = null;
        return HB;
    }

    internal override void Register(Dictionary<string, LocalizedParser> X)
    {
        X.Add(StringDecoder2.GetString(1580669046), this);
    }
}
