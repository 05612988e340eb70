/// <summary>
/// A product whose instances are new StandardProduct objects, whose name comes from a single
/// string-table entry, and which lists the ProductCatalog name as its only dependency.
/// </summary>
internal sealed class StandardProduct : ProductBase
{
    internal override ProductInstance CreateInstance()
    {
        return new StandardProduct();
    }

    internal static string GetDisplayName()
    {
        return StringTable.GetString(-1036513548);
    }

    internal override string GetName()
    {
        return GetDisplayName();
    }

    internal override string[] GetDependencies()
    {
        return new[] { ProductCatalog.GetName() };
    }
}
