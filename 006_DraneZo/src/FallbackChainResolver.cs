/// <summary>
/// Describes a color-valued property with black as its initial value. The value computed by the
/// base parser is kept, except when it equals the palette's afpb entry; then the initial black
/// replaces it.
/// </summary>
internal sealed class FallbackChainResolver : NamedColorParser
{
    public override string GetKeyName() => StringDecoder2.GetString(1580696711);

    public override ValueKind2 GetValueType() => ValueKind2.Color;

    public override bool __n9d64a99af659c8417d6daca9() => true;

    public override CssValue3 GetInitialValue() => ValueCatalog.Palette.Black;

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        CssValue3 value = base.ComputeValue(measurement, engine);
        if (value == (CssValue3)ValueCatalog.Palette.afpb)
        {
            return GetInitialValue();
        }

        return value;
    }
}
