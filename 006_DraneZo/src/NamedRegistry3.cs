/*
 * Holds resource tables keyed by name, and the indexer returns null for an unknown name instead of
 * throwing. GetEntries returns the same dictionary instance, so changes made through it show up in
 * the indexer.
 */
using System.Collections.Generic;

internal sealed class NamedRegistry3 : BinaryRecordBase
{
    private Dictionary<string, ResourceTable> entries;

    internal NamedRegistry3(long offset) : base(offset)
    {
        entries = new Dictionary<string, ResourceTable>();
    }

    public ResourceTable this[string name]
    {
        get
        {
            if (entries.ContainsKey(name))
            {
                return entries[name];
            }
            return null;
        }
    }

    public Dictionary<string, ResourceTable> GetEntries()
    {
        return entries;
    }
}
