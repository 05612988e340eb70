/// <summary>
/// Keyword parser whose registry maps five decoded names to palette values. The registry is built
/// once in the static constructor and shared by all instances, and GetValueMap hands out that same
/// object. The value is not inherited and starts at KeywordA, the first registered entry.
/// </summary>
internal sealed class PrimaryCodeTable : NamedValueParser
{
    private static Registry2<CssValue3> _values;

    static PrimaryCodeTable()
    {
        _values = new Registry2<CssValue3>();
        _values.Put(StringDecoder2.GetString(1580674877), ValueCatalog.Palette.KeywordA);
        _values.Put(StringDecoder2.GetString(1580457519), ValueCatalog.Palette.KeywordB);
        _values.Put(StringDecoder2.GetString(1580457499), ValueCatalog.Palette.KeywordC);
        _values.Put(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.KeywordD);
        _values.Put(StringDecoder2.GetString(1580412414), ValueCatalog.Palette.KeywordE);
    }

    public override string GetKeyName() => StringDecoder2.GetString(1580378524);

    public override ValueKind2 GetValueType() => ValueKind2.PrimaryCode;

    public override bool IsInherited() => false;

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.KeywordA;
    }

    public override Registry2<CssValue3> GetValueMap()
    {
        return _values;
    }
}
