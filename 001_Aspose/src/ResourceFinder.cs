/*
 * Resolves shapes, layouts and font references by name or by ObjectIdentifier. Each lookup asks
 * ResourceStore first and uses the matching ResourceLookup search only when the store returns
 * null.
 */
using Aspose.Cells;
internal static class ResourceFinder
{
    /// <summary>
    /// When the store has no match, the fallback's result is returned unchanged, including null.
    /// </summary>
    internal static DomainParameters6 FindShape(string name)
    {
        return ResourceStore.LookupShape(name) ?? ResourceLookup.FindStyleByName(name);
    }

    internal static LazyFactoryBase FindLayout(string name)
    {
        return ResourceStore.LookupLayout(name) ?? ResourceLookup.FindFormatByName(name);
    }

    internal static DomainParameters6 FindShape(ObjectIdentifier id)
    {
        return ResourceStore.LookupShape(id) ?? ResourceLookup.FindStyleByRef(id);
    }

    internal static LazyFactoryBase FindLayout(ObjectIdentifier id)
    {
        return ResourceStore.LookupLayout(id) ?? ResourceLookup.FindFormatByRef(id);
    }

    internal static ObjectIdentifier FindFont(string name)
    {
        return ResourceStore.LookupRef(name) ?? ResourceLookup.FindRefByName(name);
    }
}
