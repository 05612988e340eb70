/*
 * Supplies fixed metadata to TokenKindSource: a decoded label, a ValueKind2 cast from 313, false
 * for __n9d64a99af659c8417d6daca9, and ValueCatalog.Palette.afnf as default. A static registry
 * holds one decoded key paired with that default.
 */
using System.Runtime.CompilerServices;

internal sealed class SecondaryTokenKind : TokenKindSource
{
    private static Registry2<CssValue3> registry;

    [SpecialName]
    public override string GetLabel()
    {
        return StringDecoder2.GetString(1580381317);
    }

    [SpecialName]
    public override ValueKind2 GetKind()
    {
        return (ValueKind2)313;
    }

    [SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    public override CssValue3 GetDefaultOption()
    {
        return ValueCatalog.Palette.afnf;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return registry;
    }

    static SecondaryTokenKind()
    {
        registry = new Registry2<CssValue3>();
        registry.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
    }
}
