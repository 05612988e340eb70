/// <summary>
/// Resolver for a keyed property whose allowed values are five Palette entries, each registered
/// under its own string in a static Registry2 that the static constructor builds once. The initial
/// value, Palette.afnp, is itself one of the registered entries. The accessor returns the shared
/// registry object itself, so every LineStyleRegistry instance sees the same table.
/// </summary>
internal sealed class LineStyleRegistry : ResolverBase4
{
    /// <summary>
    /// Filled once, before first use of the type, and shared by all instances. The accessor below
    /// returns this same object, not a copy.
    /// </summary>
    private static Registry2<CssValue3> registry;
    static LineStyleRegistry()
    {
        LineStyleRegistry.registry = new Registry2<CssValue3>();
        LineStyleRegistry.registry.fauj(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.afnm);
        LineStyleRegistry.registry.fauj(StringDecoder2.GetString(1580718322), ValueCatalog.Palette.afnp);
        LineStyleRegistry.registry.fauj(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.afnt);
        LineStyleRegistry.registry.fauj(StringDecoder2.GetString(1580457592), ValueCatalog.Palette.afny);
        LineStyleRegistry.registry.fauj(StringDecoder2.GetString(1580457480), ValueCatalog.Palette.afnz);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName() => StringDecoder2.GetString(1580381433);

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType() => ValueKind2.agua;

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n9d64a99af659c8417d6daca9() => true;

    /// <summary>
    /// The same Palette value that is registered under the second key, so the default is always one
    /// of the registry's values.
    /// </summary>
    public override CssValue3 GetInitialValue() => ValueCatalog.Palette.afnp;

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424() => LineStyleRegistry.registry;
}
