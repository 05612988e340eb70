/// <summary>
/// Keyword parser like PrimaryCodeTable, but its static registry, shared by all instances, holds
/// two entries: KeywordF and KeywordG. The value is not inherited and starts at KeywordG, the
/// second registered entry.
/// </summary>
internal sealed class SecondaryCodeTable : NamedValueParser
{
    private static Registry2<CssValue3> _values;

    static SecondaryCodeTable()
    {
        _values = new Registry2<CssValue3>();
        _values.Put(StringDecoder2.GetString(1580412310), ValueCatalog.Palette.KeywordF);
        _values.Put(StringDecoder2.GetString(1580412339), ValueCatalog.Palette.KeywordG);
    }

    public override string GetKeyName() => StringDecoder2.GetString(1580376278);

    public override ValueKind2 GetValueType() => ValueKind2.SecondaryCode;

    public override bool IsInherited() => false;

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.KeywordG;
    }

    public override Registry2<CssValue3> GetValueMap()
    {
        return _values;
    }
}
