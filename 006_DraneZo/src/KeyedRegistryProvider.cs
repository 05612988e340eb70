/*
 * Builds one static registry, shared by all instances, that maps four decoded keys to four values
 * from ValueCatalog.Palette. The registry is filled once in the static constructor and returned by
 * __nfadff5bf2873f82e5cdd3424, and GetInitialValue returns the value stored under the first key.
 */
using System.Runtime.CompilerServices;

internal sealed class KeyedRegistryProvider : NamedValueParser
{
    private static Registry2<CssValue3> registry;

    static KeyedRegistryProvider()
    {
        registry = new Registry2<CssValue3>();
        registry.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
        registry.fauj(StringDecoder2.GetString(1580726158), ValueCatalog.Palette.agam);
        registry.fauj(StringDecoder2.GetString(1580409523), ValueCatalog.Palette.agan);
        registry.fauj(StringDecoder2.GetString(1580412227), ValueCatalog.Palette.agao);
    }

    [SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580381494);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return (ValueKind2)288;
    }

    [SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        // This is the value registered under the first key above, so the default is also a
        // registry entry.
        return ValueCatalog.Palette.afnf;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return registry;
    }
}
