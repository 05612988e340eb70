/// <summary>
/// Describes a visible property of kind 147. Its allowed names come from a static table that the
/// type initializer fills once with five names mapped to catalog values. The default, ecjr, is also
/// the first name registered.
/// </summary>
internal sealed class FeatureRegistry : xbb
{
    private static NameRegistry<CssValue> registry;

    static FeatureRegistry()
    {
        registry = new NameRegistry<CssValue>();
        // GetRegistry hands this one shared instance to every caller, so the table is filled once
        // per process and not per object.
        registry.grut(StringTable.agcb(1671155638), Catalog.puu.ecjr);
        registry.grut(StringTable.agcb(1671149629), Catalog.puu.ecun);
        registry.grut(StringTable.agcb(1671118133), Catalog.puu.ecnc);
        registry.grut(StringTable.agcb(1671405482), Catalog.puu.ecur);
        registry.grut(StringTable.agcb(1671405498), Catalog.puu.ecus);
    }

    public override string GetDisplayName()
    {
        return StringTable.agcb(1671371147);
    }

    public override CssPropertyName GetKind()
    {
        return (CssPropertyName)147;
    }

    public override bool IsVisible()
    {
        return true;
    }

    public override CssValue GetDefault()
    {
        return Catalog.puu.ecjr;
    }

    public override NameRegistry<CssValue> GetRegistry()
    {
        return registry;
    }
}
