/// <summary>
/// Describes a named option whose static registry holds one decoded name bound to
/// ValueCatalog.Palette.afnf. That value is also the initial value, so the default and the only
/// registered value are the same.
/// </summary>
internal sealed class SecondaryOptionSet : ResolverBase4
{
    private static Registry2<CssValue3> values;

    /// <summary>
    /// Built once for the type and shared by all instances.
    /// </summary>
    static SecondaryOptionSet()
    {
        values = new Registry2<CssValue3>();
        values.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580725851);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.SecondaryOption;
    }

    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.afnf;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return values;
    }
}
