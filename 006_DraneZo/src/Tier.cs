/*
 * Fixed set of three tiers, each holding a decoded label. Instances are created only in the static
 * constructor, and GetAll returns them in the order Standard, Extended, Legacy.
 */
using System.Collections.Generic;

internal sealed class Tier
{
    public static Tier Standard;

    public static Tier Extended;

    public static Tier Legacy;

    private readonly string label;

    /// <summary>
    /// Filled once in the static constructor, so every later call to GetAll sees the same three
    /// tiers in the same order.
    /// </summary>
    private static List<Tier> all;

    static Tier()
    {
        Standard = new Tier(StringDecoder2.DecodeString(1579506918));
        Extended = new Tier(StringDecoder2.DecodeString(1579506931));
        Legacy = new Tier(StringDecoder2.DecodeString(1579452257));
        all = new List<Tier>();
        all.Add(Standard);
        all.Add(Extended);
        all.Add(Legacy);
    }

    private Tier(string label)
    {
        this.label = label;
    }

    public static IEnumerable<Tier> GetAll()
    {
        return all;
    }

    public string GetLabel()
    {
        return label;
    }
}
