/// <summary>
/// Applies glyph index tables, looked up by position or by key in a NamedItemList2, to a
/// GlyphRunBuilder2. Tables whose bimt() value matches a fixed list of names, or starts with one of
/// two prefixes, are skipped entirely. Any other table first sets the builder's render style. Then
/// each of its glyph indices is resolved, through the shared options and resolver, to an object
/// that acts on the builder.
/// </summary>
internal sealed class GlyphHandlerRegistry : IHandlerRegistry
{
    private readonly BuildOptions options;
    private readonly NamedItemList2 items;
    private readonly IStyleResolver4 resolver;
    internal GlyphHandlerRegistry(NamedItemList2 a, BuildOptions b, IStyleResolver4 c)
    {
        // Only the item list is required; options and resolver are stored even when null, and
        // resolver is dereferenced later for every table that is not skipped.
        if (a == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580365794));
        }
        items = a;
        options = b;
        resolver = c;
    }
    /// <summary>
    /// Looks the table up by position; a missing entry reaches ApplyTable as null only if the list
    /// indexer returns null rather than throwing.
    /// </summary>
    public void __nc590d285c4409feea3e773c1(int a, GlyphRunBuilder2 b)
    {
        ApplyTable(items[a], b);
    }
    public void __nc590d285c4409feea3e773c1(string a, GlyphRunBuilder2 b)
    {
        // A key with no match gives null here, which ApplyTable rejects with
        // ArgumentNullException.
        ApplyTable(items.FindByKey(a), b);
    }
    private void ApplyTable(GlyphIndexTable2 a, GlyphRunBuilder2 b)
    {
        if (a == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580365708));
        }
        // The skip test compares against decoded strings on every call; an early return leaves the
        // builder's render style unchanged.
        var t = a.bimt();
        if (t == StringDecoder2.GetString(1580365698) ||
            t == StringDecoder2.GetString(1580365719) ||
            t == StringDecoder2.GetString(1580365736) ||
            t == StringDecoder2.GetString(1580365757) ||
            t == StringDecoder2.GetString(1580365750) ||
            t == StringDecoder2.GetString(1580365387) ||
            t == StringDecoder2.GetString(1580365404) ||
            t == StringDecoder2.GetString(1580365757) ||
            t == StringDecoder2.GetString(1580365393) ||
            t == StringDecoder2.GetString(1580365418) ||
            t == StringDecoder2.GetString(1580365439) ||
            t == StringDecoder2.GetString(1580365424) ||
            t == StringDecoder2.GetString(1580365317) ||
            t == StringDecoder2.GetString(1580365342) ||
            t == StringDecoder2.GetString(1580365331) ||
            t == StringDecoder2.GetString(1580365348) ||
            t == StringDecoder2.GetString(1580365369) ||
            t == StringDecoder2.GetString(1580365362) ||
            t == StringDecoder2.GetString(1580365511) ||
            t == StringDecoder2.GetString(1580365528) ||
            t == StringDecoder2.GetString(1580365549) ||
            t == StringDecoder2.GetString(1580365542) ||
            t == StringDecoder2.GetString(1580365563) ||
            t == StringDecoder2.GetString(1580365452) ||
            t.StartsWith(StringDecoder2.GetString(1580365441)) ||
            t.StartsWith(StringDecoder2.GetString(1580365467)) ||
            t == StringDecoder2.GetString(1580365485) ||
            t == StringDecoder2.GetString(1580365478) ||
            t == StringDecoder2.GetString(1580365499) ||
            t == StringDecoder2.GetString(1580364108))
        {
            return;
        }
        // The style is set before any glyph handler runs, so handlers see the table's style on the
        // builder.
        b.SetRenderStyle(a);
        foreach (ushort i in a.ToArray())
        {
            // Indices the resolver cannot map return null and are silently passed over, so the
            // builder receives only resolvable glyphs, in table order.
            var u = resolver.__n0f4924b75dbb5c342190b2d2(options, i);
            if (u != null)
            {
                u.HasMatch(b);
            }
        }
    }
}
