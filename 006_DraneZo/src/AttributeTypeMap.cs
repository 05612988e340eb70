/// <summary>
/// Describes a keyword-valued property that is not inherited, whose accepted names map through a
/// static registry of fifteen palette keywords. The registry is filled once in the static
/// constructor and the same instance is returned to every caller. The initial value is the keyword
/// paired with the first registered name, and the property's key name comes from an encoded string.
/// </summary>
internal sealed class AttributeTypeMap : NamedValueParser
{
    /// <summary>
    /// Shared by every instance; it is complete before any instance member can run because the
    /// static constructor fills it first.
    /// </summary>
    private static readonly Registry2<CssValue3> valueMap;

    static AttributeTypeMap()
    {
        valueMap = new Registry2<CssValue3>();
        valueMap.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Keyword01);
        valueMap.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.Keyword02);
        valueMap.Add(StringDecoder2.GetString(1580411920), ValueCatalog.Palette.Keyword03);
        valueMap.Add(StringDecoder2.GetString(1580411939), ValueCatalog.Palette.Keyword04);
        valueMap.Add(StringDecoder2.GetString(1580411952), ValueCatalog.Palette.Keyword05);
        valueMap.Add(StringDecoder2.GetString(1580412099), ValueCatalog.Palette.Keyword06);
        valueMap.Add(StringDecoder2.GetString(1580718322), ValueCatalog.Palette.Keyword07);
        valueMap.Add(StringDecoder2.GetString(1580696434), ValueCatalog.Palette.Keyword08);
        valueMap.Add(StringDecoder2.GetString(1580457533), ValueCatalog.Palette.Keyword09);
        valueMap.Add(StringDecoder2.GetString(1580718625), ValueCatalog.Palette.Keyword10);
        valueMap.Add(StringDecoder2.GetString(1580668665), ValueCatalog.Palette.Keyword11);
        valueMap.Add(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.Keyword12);
        valueMap.Add(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.Keyword13);
        valueMap.Add(StringDecoder2.GetString(1580412091), ValueCatalog.Palette.Keyword14);
        valueMap.Add(StringDecoder2.GetString(1580412743), ValueCatalog.Palette.Keyword15);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379740);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Keyword;
    }

    public override bool IsInherited()
    {
        return false;
    }

    /// <summary>
    /// Matches the keyword of the first registry entry, so the initial value is always one the map
    /// can produce.
    /// </summary>
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Keyword01;
    }

    /// <summary>
    /// Hands out the shared registry itself, so any change a caller makes is seen by all users of
    /// this type.
    /// </summary>
    public override Registry2<CssValue3> GetValueMap()
    {
        return valueMap;
    }
}
