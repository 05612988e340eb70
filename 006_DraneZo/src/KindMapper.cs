/// <summary>
/// Describes a non-inherited style property whose five keywords map to None, Auto, Start, Middle
/// and End, with None as the initial value. ApplyValue collapses these values: None stays None, and
/// every other value, including Start, Middle and End, becomes Auto. Later consumers therefore see
/// only two states. The keyword table is built once statically and shared by every instance.
/// </summary>
internal sealed class KindMapper : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    static KindMapper()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.None);
        keywords.Add(StringDecoder2.GetString(1580410321), ValueCatalog.Palette.Auto);
        keywords.Add(StringDecoder2.GetString(1580409372), ValueCatalog.Palette.Start);
        keywords.Add(StringDecoder2.GetString(1580409391), ValueCatalog.Palette.Middle);
        keywords.Add(StringDecoder2.GetString(1580409400), ValueCatalog.Palette.End);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580423911);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.KindMap;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 ApplyValue(CssValue3 value, int index, StyleEngine engine)
    {
        if (value == ValueCatalog.Palette.None)
        {
            return ValueCatalog.Palette.None;
        }
        return ValueCatalog.Palette.Auto;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.None;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
