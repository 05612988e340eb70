/// <summary>
/// Sealed tpj subclass holding an owning vnl plus an unsigned offset and length.
/// </summary>
sealed class GlyphBlockInfo : tpj
{
    internal vnl Owner;
    internal uint Offset;
    internal uint Length;
}
