/// <summary>
/// Declares an inherited Keyword-kind property whose accepted keywords are a fixed registry of four
/// catalog values. Its initial value, InitialKeyword, is also one of those four entries. The
/// registry is built once in the static constructor and the same instance is returned by every
/// GetKeywords call.
/// </summary>
internal sealed class KeywordValue : NamedValueParser
{
    private static Registry2<CssValue3> _values;

    static KeywordValue()
    {
        _values = new Registry2<CssValue3>();
        _values.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.FirstOption);
        _values.Add(StringDecoder2.GetString(1580718625), ValueCatalog.Palette.SecondOption);
        _values.Add(StringDecoder2.GetString(1580668665), ValueCatalog.Palette.ThirdOption);
        _values.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.InitialKeyword);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378281);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Keyword;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.InitialKeyword;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return _values;
    }
}
