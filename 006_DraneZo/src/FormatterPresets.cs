/// <summary>
/// Shared catalog instances: two over int and two over ValueFlagPair. They are created once, by
/// static initializers, before the class is first used.
/// </summary>
internal static class FormatterPresets {
    public static CatalogBase<int> intFormatter = new IntegerParser();
    public static CatalogBase<int> intParser = new IntegerLookup();
    public static CatalogBase<ValueFlagPair> fontCatalog = new FontCatalog2();
    public static CatalogBase<ValueFlagPair> colorParser = new NumberParser2();
}
