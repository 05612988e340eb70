/// <summary>
/// Описание свойства с расширенным набором допустимых ключевых значений.
/// </summary>
internal sealed class ExtendedDataDescriptor : NamedValueParser
{
    /// <summary>
    /// Shared by all instances and filled once by the static constructor with thirteen keyword
    /// names mapped to palette values.
    /// </summary>
    private static Registry2<CssValue3> knownValues;

    /// <summary>
    /// The first entry maps to Normal, the same value GetInitialValue returns, so the initial value
    /// is also an accepted keyword.
    /// </summary>
    static ExtendedDataDescriptor()
    {
        knownValues = new Registry2<CssValue3>();
        knownValues.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Normal);
        knownValues.Add(StringDecoder2.GetString(1580410321), ValueCatalog.Palette.ExtendedKeyword1);
        knownValues.Add(StringDecoder2.GetString(1580672149), ValueCatalog.Palette.ExtendedKeyword2);
        knownValues.Add(StringDecoder2.GetString(1580719449), ValueCatalog.Palette.ExtendedKeyword3);
        knownValues.Add(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.ExtendedKeyword4);
        knownValues.Add(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.ExtendedKeyword5);
        knownValues.Add(StringDecoder2.GetString(1580409460), ValueCatalog.Palette.ExtendedKeyword6);
        knownValues.Add(StringDecoder2.GetString(1580409352), ValueCatalog.Palette.ExtendedKeyword7);
        knownValues.Add(StringDecoder2.GetString(1580671650), ValueCatalog.Palette.ExtendedKeyword8);
        knownValues.Add(StringDecoder2.GetString(1580449541), ValueCatalog.Palette.ExtendedKeyword9);
        knownValues.Add(StringDecoder2.GetString(1580409372), ValueCatalog.Palette.ExtendedKeyword10);
        knownValues.Add(StringDecoder2.GetString(1580409391), ValueCatalog.Palette.ExtendedKeyword11);
        knownValues.Add(StringDecoder2.GetString(1580409400), ValueCatalog.Palette.ExtendedKeyword12);
    }

    /// <summary>
    /// The key name is decoded through StringDecoder2 on every call.
    /// </summary>
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580679936);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ExtendedData;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Normal;
    }

    /// <summary>
    /// Returns the shared registry itself, so a change made by any caller is seen by every instance
    /// of this descriptor.
    /// </summary>
    public override Registry2<CssValue3> GetKnownValues()
    {
        return knownValues;
    }
}
