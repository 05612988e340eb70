/// <summary>
/// Turns a glyph id into a SymbolKey code. The glyph's name is looked up in a standard base map
/// and, when found, translated through the first cmap subtable returned for (1, 0); otherwise the
/// post table maps the name directly.
/// </summary>
internal sealed class GlyphWidthProvider2 : StreamProcessorBase
{
    // Fields
    private BaseMap baseMap;

    // Constructors
    public GlyphWidthProvider2(TextKeyResolver resolver) : base(resolver)
    {
        this.baseMap = HandlerRegistry2.GetOrCreateHandler(ImageFormat2.Standard);
    }

    // Methods
    public override GlyphInfo Evaluate(int glyphid)
    {
        bool flag = true;
        uint code = 0u;
        string glyphName = sourceHost.GetKeyTable().GetGlyphName(glyphid);
        int index = this.baseMap.IndexOf(glyphName);
        // An index of 0 is treated as no match and skips the cmap path.
        if (index != 0)
        {
            ComponentRecord2[] twocharencodingarray = typedHost.GetTables().GetCmap().FindSubtables(1, 0);
            if (twocharencodingarray.Length != 0)
            {
                code = twocharencodingarray[0].Translate((ushort)index);
                flag = false;
            }
        }
        // Runs when the cmap path was skipped or found no subtable. Without a post table the code
        // stays 0.
        if (flag && typedHost.GetTables().GetPostTable() != null)
        {
            code = typedHost.GetTables().GetPostTable().GetCode(glyphName);
        }
        return new SymbolKey(code);
    }
}
