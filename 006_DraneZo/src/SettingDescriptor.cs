/// <summary>
/// Parser descriptor whose value type is MarginBottom and whose initial value is
/// ValueCatalog.Palette.afni. Its registry is built once in the static constructor and maps one
/// decoded identifier to that same value.
/// </summary>
internal sealed class SettingDescriptor : IdentifierValueParserBase
{
    private static Registry2<CssValue3> values;

    static SettingDescriptor()
    {
        values = new Registry2<CssValue3>();
        // This single entry shares its value object with GetInitialValue.
        values.fauj(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.afni);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376289);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.MarginBottom;
    }

    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.afni;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return values;
    }
}
