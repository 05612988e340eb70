/// <summary>
/// Handles a keyword style property whose value is applied unchanged.
/// </summary>
internal sealed class OperatorMapHandler : NamedValueParser
{
    /// <summary>
    /// Keyword table shared by all instances, built once in the static constructor; GetKeywords
    /// returns this same object rather than a copy.
    /// </summary>
    private static Registry2<CssValue3> keywords;

    static OperatorMapHandler()
    {
        keywords = new Registry2<CssValue3>();
        // Only two keywords are accepted; the one mapped to Normal matches GetInitialValue.
        keywords.Add(StringDecoder2.GetString(1580410321), ValueCatalog.Palette.Active);
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Normal);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580658490);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.OperatorMap;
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
        return keywords;
    }

    /// <summary>
    /// Returns the given value unchanged; index and engine are ignored, so the keyword stays as it
    /// was written.
    /// </summary>
    public override CssValue3 ApplyValue(CssValue3 value, int index, StyleEngine engine)
    {
        return value;
    }
}
