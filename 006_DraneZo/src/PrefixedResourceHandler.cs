/*
 * Parses headers that begin with a SizeTier label. The matching tier's size is applied and
 * committed to Context, and the text after the label is trimmed and handed to ParseRemainder.
 */
using System.Collections.Generic;

internal sealed class PrefixedResourceHandler : LocalizedParser
{
    public override bool CanParse(string header)
    {
        return FindSizeTier(header) != null;
    }

    public override ParseResult Parse(string header)
    {
        // Precondition: CanParse must have returned true for this header, or tier is null.
        SizeTier tier = FindSizeTier(header);
        Context.Apply(tier.GetSize(), true);
        Context.Commit(tier.GetSize());
        ParseRemainder(LayoutUtils.TrimAfterMarker(header.Substring(tier.GetLabel().Length)));
        return null;
    }

    /// <summary>
    /// The first label in GetAll order that prefixes the header wins, even if a longer label also
    /// matches.
    /// </summary>
    private static SizeTier FindSizeTier(string header)
    {
        foreach (SizeTier tier in SizeTier.GetAll())
        {
            if (header.StartsWith(tier.GetLabel()))
                return tier;
        }

        return null;
    }

    internal override void RegisterPrefixes(Dictionary<string, LocalizedParser> types)
    {
        foreach (SizeTier tier in SizeTier.GetAll())
        {
            types.Add(tier.GetLabel(), this);
        }
    }
}
