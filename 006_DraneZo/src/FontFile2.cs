internal partial class FontFile2 {
    internal FontFormat Format;
    internal ResourceKey5[] Tables;
    internal LocaleTable2 FamilyKey;
    internal LocaleTable2 StyleKey;
    internal string FamilyText;
    internal string StyleText;
    /// <summary>
    /// Builds the locale keys from the plain strings and keeps the strings as the display text.
    /// </summary>
    public FontFile2(string family, string style, FontFormat format, ResourceKey5[] tables) {
        FamilyKey = new LocaleTable2(family);
        FamilyText = family;
        StyleKey = new LocaleTable2(style);
        StyleText = style;
        Format = format;
        Tables = tables;
    }
    /// <summary>
    /// The display text is taken from each key's preferred name, so both keys must be non-null.
    /// </summary>
    public FontFile2(LocaleTable2 family, LocaleTable2 style, FontFormat format, ResourceKey5[] tables) {
        FamilyKey = family;
        StyleKey = style;
        FamilyText = family.GetPreferredName();
        StyleText = style.GetPreferredName();
        Format = format;
        Tables = tables;
    }
    /// <summary>
    /// Chooses the reader by format: Type1 files are parsed by SourceParser2 over a file stream,
    /// and TrueType or any other value goes through CsprojLoader.
    /// </summary>
    public static FontFile2 Load(string path, FontFormat format) {
        switch (format) {
        case FontFormat.Type1:
            StreamSource2 type1Source = new FileStreamSource(path);
            SourceParser2 parser = new SourceParser2();
            return parser.Load(type1Source);
        case FontFormat.CompactFontFormat:
            // The compact format is not parsed here; the file is only wrapped in a ResourceKey5
            // and handed to a constructor.
            return new FontFile2(format, new ResourceKey5(new System.IO.FileInfo(path)));
        case FontFormat.TrueType:
        default:
            StreamSource2 source = new FileStreamSource(path);
            CsprojLoader loader = new CsprojLoader();
            return loader.Load(source);
        }
    }
    /// <summary>
    /// Uses the same dispatch as the path overload, but on a source the caller already holds; in
    /// the compact case that source itself goes to the constructor.
    /// </summary>
    public static FontFile2 Load(StreamSource2 source, FontFormat format) {
        switch (format) {
        case FontFormat.Type1:
            SourceParser2 parser = new SourceParser2();
            return parser.Load(source);
        case FontFormat.CompactFontFormat:
            return new FontFile2(format, source);
        case FontFormat.TrueType:
        default:
            CsprojLoader loader = new CsprojLoader();
            return loader.Load(source);
        }
    }
    public virtual string GetFamilyName() {
        return FamilyText;
    }
    public virtual LocaleTable2 GetFamilyKey() {
        return FamilyKey;
    }
    public virtual string GetStyleName() {
        return StyleText;
    }
    public LocaleTable2 GetStyleKey() {
        return StyleKey;
    }
    public FontFormat GetFormat() {
        return Format;
    }
    /// <summary>
    /// Returns the stored array, not a copy, so a caller's changes to it affect this font.
    /// </summary>
    public ResourceKey5[] GetTables() {
        return Tables;
    }
}
