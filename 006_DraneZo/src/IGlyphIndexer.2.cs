/// <summary>
/// Maps elements or nodes to 16-bit glyph indices and exposes a cache key.
/// </summary>
internal interface IGlyphIndexer
{
    ushort GetElementGlyphIndex(IElement element);

    ushort GetGlyphIndex(lvq node);

    ulong GetCacheKey();
}
