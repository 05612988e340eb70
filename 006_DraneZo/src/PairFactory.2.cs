/// <summary>
/// Pairs two FontFile2 values, first then second, in a new FontPairMerger.
/// </summary>
internal static class PairFactory
{
    public static IKeyedMerger CreatePair(FontFile2 first, FontFile2 second)
    {
        return new FontPairMerger(first, second);
    }
}
