/*
 * Keeps a list of package entries, formats an entry found by path and exposes the entries as
 * tables.
 */
using System.Collections.Generic;

internal sealed class ResourceList2 : IGlyphTables
{
    private System.Collections.Generic.List<PackageEntry2> entries = new System.Collections.Generic.List<PackageEntry2>();
    public ResourceList2()
    {
    }

    internal System.Collections.Generic.List<PackageEntry2> GetEntries()
    {
        return entries;
    }
    internal void SetEntries(System.Collections.Generic.List<PackageEntry2> value)
    {
        entries = value;
    }
    /// <summary>
    /// The first entry with an equal path wins: a null name gives the path itself, otherwise the
    /// path is formatted with the name; no match gives an empty string.
    /// </summary>
    internal string FormatEntry(string path)
    {
        foreach (PackageEntry2 entry in entries)
        {
            if (!(entry.GetPath() == path))
            {
                continue;
            }

            if (entry.GetName() == null)
            {
                return path;
            }

            return string.Format(StringDecoder2.GetString(1580719733), (object)path, (object)entry.GetName());
        }
        return string.Empty;
    }

    public PropertyEntry2[] GetTablesA()
    {
        // Always an empty array.
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        System.Collections.Generic.List<ConfigNode2> nodes = new System.Collections.Generic.List<ConfigNode2>();
        foreach (PackageEntry2 entry in entries)
        {
            // Every entry becomes one node under the same label, so the result has one node per
            // entry.
            nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580697201), (IGlyphTables)entry));
        }
        return nodes.ToArray();
    }
}
