/// <summary>
/// Mutable counts, duration, hits, misses, evictions, bytes and peak, held as public fields.
/// </summary>
internal sealed class Statistics {
    public int Count;
    public long Duration;
    public int Hits;
    public int Misses;
    public int Evictions;
    public long Bytes;
    public long Peak;
}
