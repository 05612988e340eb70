internal sealed partial class GlyphCachingTtfFont : Aspose.Font.Ttf.TtfFont, IFontInfo, Aspose.Font.IFont, IGlyphAddHandler, IGlyphChangeHandler, IGlyphRemovalHandler {
    private Aspose.Font.Ttf.TtfFont innerFont;
    private Aspose.Font.Glyphs.GlyphIdList glyphIds;
    /// <summary>
    /// Set of glyph indices kept in step with glyphIds by the add and remove handlers. It stays
    /// frozen except while a handler updates it.
    /// </summary>
    private FrozenKeySet glyphCache;
    private string fontName;
    private bool innerFontLoaded;
    private object syncRoot = new object();
    /// <summary>
    /// The base font is built from the wrapped font's definition and from tables made by
    /// CreateCopy. Registering this object on the id list routes later additions, removals and
    /// changes to its handlers. The glyf and loca tables are cast to SubsetGlyfTable and
    /// LazyLocaTable and linked back to this font, so the casts throw if the tables are of other
    /// types.
    /// </summary>
    internal GlyphCachingTtfFont(Aspose.Font.Ttf.TtfFont font) : base(font.FontDefinition, Aspose.Font.TtfTables.TtfTableRepository.CreateCopy(font.TtfTables)) {
        SetInnerFont(font);
        glyphIds = new Aspose.Font.Glyphs.GlyphIdList();
        glyphIds.AddHandlers.Add((IGlyphAddHandler)this);
        glyphIds.RemoveHandlers.Add((IGlyphRemovalHandler)this);
        glyphIds.ChangeHandlers.Add((IGlyphChangeHandler)this);
        glyphCache = new FrozenKeySet();
        glyphCache.Freeze();
        ((SubsetGlyfTable)(object)TtfTables.GlyfTable).SetGlyphTables(this);
        ((LazyLocaTable)(object)TtfTables.LocaTable).Attach(this);
    }
    public override string FontFamily {
        get {
            return innerFont.FontFamily;
        }
    }
    public override string Style {
        get {
            return innerFont.Style;
        }
    }
    public override Aspose.Font.FontStyle FontStyle {
        get {
            return innerFont.FontStyle;
        }
    }
    public override string FontName {
        get {
            return innerFont.FontName;
        }
    }
    public override Aspose.Font.MultiLanguageString FontNames {
        get {
            return innerFont.FontNames;
        }
    }
    public override Aspose.Font.IFontEncoding Encoding {
        get {
            return innerFont.Encoding;
        }
    }
    public Aspose.Font.Glyphs.GlyphIdList GetGlyphIdList() {
        return glyphIds;
    }
    public string GetFontName() {
        return FontName;
    }
    internal FrozenKeySet GetGlyphCache() {
        return glyphCache;
    }
    public Aspose.Font.Font GetFont() {
        return LoadInnerFont();
    }
    /// <summary>
    /// A glyph whose id is not in the id list is returned as null, without a lookup in the base
    /// font.
    /// </summary>
    public override Aspose.Font.Glyphs.Glyph GetGlyphById(Aspose.Font.Glyphs.GlyphId glyphId) {
        Aspose.Font.Glyphs.GlyphIdList ids = GetGlyphIdList();
        if (!ids.Contains(glyphId)) {
            return null;
        }
        return base.GetGlyphById(glyphId);
    }
    internal void SetInnerFont(Aspose.Font.Ttf.TtfFont font) {
        innerFont = font;
        innerFontLoaded = true;
    }
    /// <summary>
    /// The finally block refreezes the cache even when the index lookup or the removal throws.
    /// </summary>
    void IGlyphRemovalHandler.OnGlyphRemoved(object sender, GlyphEventArgs e) {
        try {
            glyphCache.Unfreeze();
            glyphCache.Remove((int)GetGlyphIndex(e.Glyph));
        } finally {
            glyphCache.Freeze();
        }
    }
    /// <summary>
    /// Mirrors the removal handler: the glyph's index is added between Unfreeze and Freeze.
    /// </summary>
    void IGlyphAddHandler.OnGlyphAdded(object sender, GlyphEventArgs e) {
        try {
            glyphCache.Unfreeze();
            glyphCache.AddKey((int)GetGlyphIndex(e.Glyph));
        } finally {
            glyphCache.Freeze();
        }
    }
}
