/// <summary>
/// Pairs a LookupTables3 instance, possibly a derived ErrorCatalog2 or ProfileRegistry, with an
/// optional ResourceSource2. The constructor is private, so the six static fields are the only
/// instances. Three have a null table and two use CreateSource. SimpleWithTable, the one public
/// field, uses CreateAlternateSource.
/// </summary>
internal sealed class TypeMapping
{
    // Fields
    private LookupTables3 factory;
    private ResourceSource2 table;

    private TypeMapping(LookupTables3 lookupTables, ResourceSource2 source)
    {
        this.factory = lookupTables;
        this.table = source;
    }

    /// <summary>
    /// Each static field creates its own lookup object, so no two mappings share one.
    /// </summary>
    internal readonly static TypeMapping GenericDefault = new TypeMapping(new LookupTables3(), null);

    internal readonly static TypeMapping ExtendedDefault = new TypeMapping(new ErrorCatalog2(), null);

    internal readonly static TypeMapping SimpleDefault = new TypeMapping(new ProfileRegistry(), null);

    internal readonly static TypeMapping GenericWithTable = new TypeMapping(new LookupTables3(), ResourceSource2.CreateSource());

    internal readonly static TypeMapping ExtendedWithTable = new TypeMapping(new ErrorCatalog2(), ResourceSource2.CreateSource());

    public readonly static TypeMapping SimpleWithTable = new TypeMapping(new ProfileRegistry(), ResourceSource2.CreateAlternateSource());

    internal LookupTables3 GetFactory()
    {
        return this.factory;
    }

    /// <summary>
    /// Returns null for the three Default mappings.
    /// </summary>
    internal ResourceSource2 GetTable()
    {
        return this.table;
    }
}
