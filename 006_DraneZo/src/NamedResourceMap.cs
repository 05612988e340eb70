/*
 * Holds NamedResource3 entries by name under a record id. The indexer returns null for unknown
 * names, while GetEntries exposes the live dictionary itself for filling or enumeration.
 */
using System.Collections.Generic;

internal sealed class NamedResourceMap : RecordBase2
{
    private Dictionary<string, NamedResource3> entries;

    internal NamedResourceMap(long id)
        : base(id)
    {
        this.entries = new Dictionary<string, NamedResource3>();
    }

    public NamedResource3 this[string name]
    {
        get
        {
            if (this.entries.ContainsKey(name))
            {
                return this.entries[name];
            }
            return null;
        }
    }

    public Dictionary<string, NamedResource3> GetEntries()
    {
        return this.entries;
    }
}
