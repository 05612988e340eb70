/// <summary>
/// Caches glyph info per font id in an outer filter of inner filters. Add creates the bucket that
/// GetBucket later reads for the same font.
/// </summary>
internal sealed class TwoLevelIndex
{
    private MinimumCountFilter<int, MinimumCountFilter<int, GlyphInfo3>> cache;
    private readonly int capacity;
    public TwoLevelIndex(int size, int innerCapacity)
    {
        cache = new MinimumCountFilter<int, MinimumCountFilter<int, GlyphInfo3>>(size);
        capacity = innerCapacity;
        // An inner capacity of 0 falls back to 100.
        if (innerCapacity == 0)
        {
            capacity = 100;
        }
    }
    public bool Contains(IFontHost font)
    {
        return cache.GetEntries().ContainsKey(font.GetFontId());
    }
    public void Add(IFontHost font)
    {
        cache.Add(font.GetFontId(), new MinimumCountFilter<int, GlyphInfo3>(capacity));
    }
    public MinimumCountFilter<int, GlyphInfo3> GetBucket(IFontHost font)
    {
        return cache.GetEntries()[font.GetFontId()];
    }
}
