/// <summary>
/// A start and end pair of long offsets.
/// </summary>
internal struct LongPair
{
    /// <summary>
    /// Long offsets allow positions beyond int.MaxValue, that is past 2 GB.
    /// </summary>
    public long StartOffset;

    public long EndOffset;
}
