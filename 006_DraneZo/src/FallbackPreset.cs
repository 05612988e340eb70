/// <summary>
/// Describes an inherited style property with an initial value of Palette.Normal. It accepts two
/// keywords, mapped to Normal and Reverse. The keyword table is built once in the static
/// constructor, and every instance shares it.
/// </summary>
internal sealed class FallbackPreset : CssValueReader
{
    private static Registry2<CssValue3> keywords;

    static FallbackPreset()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.Normal);
        keywords.Add(StringDecoder2.GetString(1580409059), ValueCatalog.Palette.Reverse);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580381347);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Fallback;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Normal;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
