/// <summary>
/// Mutable pair of a CacheKey and its byte payload; both public fields start as null.
/// </summary>
internal sealed class CacheEntry2
{
    public CacheKey Source;
    public byte[] Data;
}
