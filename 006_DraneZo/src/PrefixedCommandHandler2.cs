using System.Collections.Generic;

internal sealed class PrefixedCommandHandler2 : LocalizedParser
{
    public override bool CanParse(string line)
    {
        // The match is case- and culture-sensitive.
        return line.StartsWith(StringDecoder2.GetString(1579450900));
    }

    public override ParseResult Parse(string line)
    {
        Context.Reset();
        // Assumes the prefix is 7 characters long. Everything after it, cut at the marker, becomes
        // the argument.
        SetArgument(LayoutUtils.TrimAfterMarker(line.Substring(7)));
        return null;
    }

    internal override void Register(Dictionary<string, LocalizedParser> handlers)
    {
        handlers.Add(StringDecoder2.GetString(1579450900), this);
    }
}
