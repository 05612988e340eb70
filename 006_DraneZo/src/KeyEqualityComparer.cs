/// <summary>
/// Compares and hashes CacheKey values by delegating to CacheKey.badt and abgu.
/// </summary>
internal sealed class KeyEqualityComparer
{
    public bool Equals(CacheKey a, CacheKey b)
    {
        return CacheKey.badt(a, b);
    }

    public int GetHashCode(CacheKey a)
    {
        // Null keys hash to zero rather than calling abgu.
        if (a == null)
        {
            return 0;
        }

        return a.abgu();
    }
}
