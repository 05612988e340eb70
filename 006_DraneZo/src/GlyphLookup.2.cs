/// <summary>
/// Turns a character code into a name, the name into an index in the table built by the
/// constructor, and a nonzero index into a glyph code through the first table from bvov(1, 0). If
/// the index is 0 or no such table is returned, cndo().bwmw(name) is used when cndo() is not null;
/// otherwise the code stays 0.
/// </summary>
internal sealed class GlyphLookup : FontBase2
{
    private Table table;

    public GlyphLookup(ResourceSource source)
        : base(source)
    {
        table = aade.grdb((ITextFlags)5);
    }

    public override Glyph __n53982f49a04151dcce4bbd84(int code)
    {
        bool 
            useFallback = true;
        uint 
            glyphCode = 0;
        string 
            name = aozn.gevi().__nfc05bed0120f16d3f32435fa(code);
        int 
            index = table.__n172a039bd63318081e0668b3(name);
        if (index != 0)
        {
            jiw[] 
                tables = aozo.__n0c8ff2fae26166c69f1bcd1c().cndi().bvov(1, 0);
            if (tables.Length != 0)
            {
                glyphCode = tables[0].__nb782f99f3fe7d62739cb30cf((ushort)index);
                useFallback = false;
            }
        }
        if (useFallback && aozo.__n0c8ff2fae26166c69f1bcd1c().cndo() != null)
            glyphCode = aozo.__n0c8ff2fae26166c69f1bcd1c().cndo().bwmw(name);
        return new xtg(glyphCode);
    }
}
