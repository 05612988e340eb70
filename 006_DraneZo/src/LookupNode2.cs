/// <summary>
/// Style property handler with a fixed decoded key name and value kind 108. Its allowed keywords
/// come from one static registry that every instance shares. The static constructor fills that
/// registry once with four decoded names mapped to palette values. The initial value, afnf, is the
/// first of those, and __nfadff5bf2873f82e5cdd3424 returns the same registry object.
/// </summary>
sealed class LookupNode2 : ResolverBase4
{
    static readonly Registry2<CssValue3> Lookup;

    static LookupNode2()
    {
        Lookup = new Registry2<CssValue3>();
        Lookup.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
        Lookup.fauj(StringDecoder2.GetString(1580725538), ValueCatalog.Palette.agbr);
        Lookup.fauj(StringDecoder2.GetString(1580410994), ValueCatalog.Palette.agqp);
        Lookup.fauj(StringDecoder2.GetString(1580410908), ValueCatalog.Palette.agqq);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376830);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return (ValueKind2)108;
    }

    [System.Runtime.CompilerServices.SpecialName]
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
        return Lookup;
    }
}
