/// <summary>
/// Описание свойства с набором допустимых ключевых значений.
/// </summary>
internal sealed class StructuredDataDescriptor : NamedValueParser
{
    /// <summary>
    /// Shared by every instance. The static constructor registers two keywords, one mapped to
    /// Normal and one to AlternateKeyword.
    /// </summary>
    private static Registry2<CssValue3> knownValues;

    static StructuredDataDescriptor()
    {
        knownValues = new Registry2<CssValue3>();
        knownValues.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Normal);
        knownValues.Add(StringDecoder2.GetString(1580457781), ValueCatalog.Palette.AlternateKeyword);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580656640);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.StructuredData;
    }

    public override bool IsInherited()
    {
        return false;
    }

    /// <summary>
    /// Normal is both the initial value and one of the two registered keywords.
    /// </summary>
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Normal;
    }

    /// <summary>
    /// Callers get the shared registry itself, not a copy, so changes made through it reach every
    /// instance.
    /// </summary>
    public override Registry2<CssValue3> GetKnownValues()
    {
        return knownValues;
    }
}
