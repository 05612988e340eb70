/*
 * Exposes namespace-registry lookups by forwarding each call to the PathIndex returned by
 * GetValue(), so every call works on whatever value the holder has at that moment.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class NodeCatalog : ValueHolder12<PathIndex>, INamespaceRegistry
{
    public string[] GetPaths()
    {
        return GetValue().GetPaths();
    }

    public IEnumerable<IFontEncodingTable> GetEntries()
    {
        List<FontNameTable> entries = GetValue().ListAll();
        // The Select is deferred, so the list is only walked when the caller enumerates the
        // result, and each element is upcast unchanged.
        return Enumerable.Select<FontNameTable, IFontEncodingTable>(entries, entry => entry);
    }

    public IFontEncodingTable GetEntry(string name)
    {
        return GetValue().FindEntry(name);
    }

    public IDocumentProcessor GetDefault()
    {
        return GetValue().GetDefaultEntry();
    }

    public List<IDocumentProcessor> FindEntries(string name)
    {
        return GetValue().FindEntries(name);
    }
}
