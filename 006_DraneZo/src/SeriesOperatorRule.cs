/// <summary>
/// Defines a non-inherited keyword property with four registered keywords, each mapped to one
/// Palette SeriesOption value, and SeriesOption1 as its initial value. It overrides no parsing or
/// resolving method, so both come from NamedValueParser using the table from GetKeywords.
/// </summary>
internal sealed class SeriesOperatorRule : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    static SeriesOperatorRule()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580609096), ValueCatalog.Palette.SeriesOption1);
        keywords.Register(StringDecoder2.GetString(1580696323), ValueCatalog.Palette.SeriesOption2);
        keywords.Register(StringDecoder2.GetString(1580698659), ValueCatalog.Palette.SeriesOption3);
        keywords.Register(StringDecoder2.GetString(1580457781), ValueCatalog.Palette.SeriesOption4);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580724516);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.SeriesOperator;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        // The initial value is the same value registered for the first keyword.
        return ValueCatalog.Palette.SeriesOption1;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
