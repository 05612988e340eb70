/// <summary>
/// Describes a keyword-valued property: a fixed key name, a four-entry table mapping accepted names
/// to palette values, and an initial value taken from that table.
/// </summary>
sealed class AttributeStageElement : NamedValueParser
{
    static readonly Registry2<CssValue3> attributeTable;
    
    static AttributeStageElement()
    {
        // Built once in the static constructor, so every instance shares one table, and the
        // override at the end returns that same object rather than a copy.
        attributeTable = new Registry2<CssValue3>();
        attributeTable.fauj(StringDecoder2.GetString(1580674625), ValueCatalog.Palette.afzh);
        attributeTable.fauj(StringDecoder2.GetString(1580716898), ValueCatalog.Palette.afzi);
        attributeTable.fauj(StringDecoder2.GetString(1580409773), ValueCatalog.Palette.afzj);
        attributeTable.fauj(StringDecoder2.GetString(1580698015), ValueCatalog.Palette.afsl);
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378293);
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Keyword;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }
    
    public override CssValue3 GetInitialValue()
    {
        // Same value as the first table entry, so the initial value is always one of the accepted
        // keywords.
        return ValueCatalog.Palette.afzh;
    }
    
    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return attributeTable;
    }
    
}
