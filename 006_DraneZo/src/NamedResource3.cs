/*
 * A record holding ChunkRecord entries by name, read through the EntryAt indexer; GetEntries
 * returns the dictionary itself, so callers can change it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class NamedResource3 : Record
{
    private ChunkRecord defaultNode;

    private Dictionary<string, ChunkRecord> entries;

    internal NamedResource3(long id, string name) : base(id, name)
    {
        this.entries = new Dictionary<string, ChunkRecord>();
    }

    public ChunkRecord GetDefaultNode()
    {
        return this.defaultNode;
    }

    [IndexerName("EntryAt")]
    public ChunkRecord this[string key]
    {
        get
        {
            // A missing key gives null instead of KeyNotFoundException; a null key still makes the
            // dictionary throw.
            if (!this.entries.ContainsKey(key))
            {
                return null;
            }
            return this.entries[key];
        }
    }

    public Dictionary<string, ChunkRecord> GetEntries()
    {
        return this.entries;
    }
}
