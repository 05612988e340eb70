/// <summary>
/// Holds six export properties behind plain getters and setters. GetTables turns them into six
/// QualifiedName2 entries in a fixed order. Each entry has an empty first part, a looked-up key,
/// the property value converted to text, and one shared trailing value. GetGlyphs always returns an
/// empty array, so this provider contributes no child nodes.
/// </summary>
internal sealed class ExportState : IBlockProvider
{
    private string title;
    private CompressionKind2 fontResource;
    private ResultKind transform;
    /// <summary>
    /// The outline flag starts as OptionSet3(false) and the fill flag as OptionSet3(true), and
    /// these defaults appear in GetTables until they are replaced.
    /// </summary>
    private OptionSet3 outlineFlag = new OptionSet3(false);
    private OptionSet3 fillFlag = new OptionSet3(true);
    private mro pageResources;
    public ExportState()
    {
    }
    internal string GetTitle()
    {
        return title;
    }
    internal void SetTitle(string value)
    {
        title = value;
    }
    internal CompressionKind2 GetFontResource()
    {
        return fontResource;
    }
    internal void SetFontResource(CompressionKind2 value)
    {
        fontResource = value;
    }
    internal ResultKind GetTransform()
    {
        return transform;
    }
    internal void SetTransform(ResultKind value)
    {
        transform = value;
    }
    internal OptionSet3 GetOutlineFlag()
    {
        return outlineFlag;
    }
    internal void SetOutlineFlag(OptionSet3 value)
    {
        outlineFlag = value;
    }
    internal OptionSet3 GetFillFlag()
    {
        return fillFlag;
    }
    internal void SetFillFlag(OptionSet3 value)
    {
        fillFlag = value;
    }
    internal mro GetPageResources()
    {
        return pageResources;
    }
    internal void SetPageResources(mro value)
    {
        pageResources = value;
    }
    public QualifiedName2[] GetTables()
    {
        string titleKey = StringTable5.Lookup(-844954746);
        string sharedValue = StringTable5.Lookup(-844728449);

        // Each non-string property is converted by its own helper: CompressionParser.ToName,
        // aawu.gwzt, euxv on the two flags, and gdr.brfn on the page resources.
        QualifiedName2[] tables = new QualifiedName2[6];
        tables[0] = new QualifiedName2(string.Empty, titleKey, title, sharedValue);
        tables[1] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845108896), CompressionParser.ToName(fontResource), sharedValue);
        tables[2] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845108880), aawu.gwzt(transform), sharedValue);
        tables[3] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845108989), outlineFlag.euxv(), sharedValue);
        tables[4] = new QualifiedName2(string.Empty, StringTable5.Lookup(-844724927), fillFlag.euxv(), sharedValue);
        tables[5] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845108972), gdr.brfn(pageResources), sharedValue);
        return tables;
    }
    public ChildNode[] GetGlyphs()
    {
        return new ChildNode[0];
    }
}
