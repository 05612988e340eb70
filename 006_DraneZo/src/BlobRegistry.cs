/*
 * Keeps byte blobs under integer ids, reusing an existing id when new content has the same content
 * hash, and can write all blobs out through the navigation context. Ids from GetOrAddId count up
 * from 1, while AddEntry uses the caller's value as the id. GetBytes reads by id, and SaveEntries
 * emits every entry with its data as base64.
 */
using System;
using System.Collections.Generic;

internal sealed class BlobRegistry
{
    private readonly NavigationContext context;

    private readonly Dictionary<int, BlobEntry> entries = new Dictionary<int, BlobEntry>();

    private int nextId = 1;

    public BlobRegistry(NavigationContext collectionBase)
    {
        context = collectionBase;
    }

    public void AddEntry(int p_hash, byte[] p_data)
    {
        // The given hash becomes the entry's id, and an id already present makes Dictionary.Add
        // throw.
        entries.Add(p_hash, new BlobEntry(p_hash, p_data));
    }

    public int GetOrAddId(byte[] data)
    {
        // The byte overload of TryFind scans every entry and matches on the ComputeHash value, not
        // on the bytes themselves, so inputs with equal hashes share one id.
        if (!TryFind(data, out var stream))
        {
            stream = new BlobEntry(nextId, data);
            entries.Add(nextId, stream);
            nextId++;
        }
        return stream.GetId();
    }

    public byte[] GetBytes(int hash)
    {
        if (TryFind(hash, out var stream))
        {
            return stream.GetData();
        }
        throw new ArgumentException(string.Format(StringTable5.Lookup(-844388647), hash));
    }

    private bool TryFind(byte[] p_key, out BlobEntry p_value)
    {
        int p_hash = ComputeHash(p_key);
        foreach (BlobEntry value in entries.Values)
        {
            if (value.GetHash() == p_hash)
            {
                p_value = value;
                return true;
            }
        }
        p_value = null;
        return false;
    }

    private bool TryFind(int p_key, out BlobEntry p_value)
    {
        return entries.TryGetValue(p_key, out p_value);
    }

    private static int ComputeHash(byte[] p_byte)
    {
        // The content hash is the hash code of the Guid that GuidConverter2 builds from the bytes,
        // and entries created with null data keep hash 0.
        return GuidConverter2.ToGuid(p_byte).GetHashCode();
    }

    internal void SaveEntries()
    {
        if (entries.Count == 0)
        {
            return;
        }

        // Nothing is written when there are no entries or the context is not an ElementWriter2.
        ElementWriter2 writer = context as ElementWriter2;
        if (writer == null)
        {
            return;
        }
        writer.elfj().elmm(StringTable5.Lookup(-845047438));
        foreach (var entry in entries.Values)
        {
            writer.elfj().elmm(StringTable5.Lookup(-844224748));
            writer.elfj().elmt(StringTable5.Lookup(-844739740), entry.GetId());
            string text = Convert.ToBase64String(entry.GetData());
            writer.elfj().elmv(text);
            writer.elfj().elmo();
        }
        writer.elfj().elmo();
    }

    private sealed class BlobEntry
    {
        private readonly int id;

        private readonly int hash;

        private readonly byte[] data;

        public BlobEntry(int index, byte[] content)
        {
            id = index;
            data = content;
            if (content != null)
            {
                hash = ComputeHash(content);
            }
        }

        public int GetHash()
        {
            return hash;
        }

        public int GetId()
        {
            return id;
        }

        public byte[] GetData()
        {
            return data;
        }
    }
}
