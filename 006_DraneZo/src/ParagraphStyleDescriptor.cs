/// <summary>
/// Describes a non-inherited paragraph style property with a single keyword that maps to
/// Palette.Normal, which is also its initial value. The keyword table is built once and shared.
/// </summary>
internal sealed class ParagraphStyleDescriptor : PdfValueParser
{
    private static Registry2<CssValue3> _keywords;

    static ParagraphStyleDescriptor()
    {
        _keywords = new Registry2<CssValue3>();
        _keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Normal);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580725491);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ParagraphStyle;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Normal;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return _keywords;
    }
}
