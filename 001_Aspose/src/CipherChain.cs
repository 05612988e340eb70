/*
 * Holds an ordered chain of cipher entries joined by one link block between each adjacent pair,
 * plus a position counter that moves toward a total length. Rebuild splits the position into
 * per-entry counters, re-derives each later entry's key and IV from the entry before it, and
 * refreshes the link between them when that material changes. Chains are read from a BinaryReader,
 * a Stream, a byte array or Serialize output, and Copy makes an independent instance by
 * round-tripping through Serialize. Slice hands out a sub-range of positions as a separate chain
 * and moves this chain past it, while Key builds a decryptor and advances the position by one.
 * Most accessors lock on the instance, so the position and the lists change together.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed partial class CipherChain : BinaryBlockBase, IKeyExporter
{
    /// <summary>
    /// Number of entries in the chain; links always holds one fewer, so it sets the array sizes
    /// that Key builds.
    /// </summary>
    private readonly int blockCount;
    /// <summary>
    /// True only for chains produced by Slice or read back from their serialized form; the public
    /// constructor always sets it to false.
    /// </summary>
    private readonly bool isSlice;
    /// <summary>
    /// Entry i's counter follows from a bit field of position, and entries after the first are
    /// derived from the entry before them (see Rebuild).
    /// </summary>
    private IList<CipherEntry> entries;
    /// <summary>
    /// Link i joins entries[i] and entries[i + 1]; Rebuild and ReencryptEntry recompute it whenever
    /// entry i + 1 is replaced.
    /// </summary>
    private IList<EncodedDataBlock> links;
    /// <summary>
    /// Exclusive upper bound for position; Slice refuses lengths that would pass it.
    /// </summary>
    private readonly long totalLength;
    /// <summary>
    /// Advanced by one in Key and by the slice length in Slice; read under the lock so callers see
    /// a consistent value.
    /// </summary>
    private long position;
    /// <summary>
    /// Set only by the Load overload that takes a segment; the other factories leave it null.
    /// </summary>
    private ChainSegment segment;

    public CipherChain(int blockCount, IList<CipherEntry> entries, IList<EncodedDataBlock> links, long position, long totalLength)
        : base(true)
    {
        this.blockCount = blockCount;
        isSlice = false;
        // The lists are copied so that later changes by the caller do not alter this chain, and
        // Rebuild can then replace items in place.
        this.entries = new List<CipherEntry>(entries);
        this.links = new List<EncodedDataBlock>(links);
        this.position = position;
        this.totalLength = totalLength;
        // Brings the entries into line with the given position before the chain is used; the
        // private constructor skips this step and keeps stored entries as they are.
        Rebuild();
    }

    /// <summary>
    /// Used by Read and Slice, which already hold entries that match their position, so no Rebuild
    /// runs here.
    /// </summary>
    private CipherChain(int blockCount, IList<CipherEntry> entries, IList<EncodedDataBlock> links, long position, long totalLength, bool isSlice)
        : base(true)
    {
        this.blockCount = blockCount;
        this.isSlice = isSlice;
        this.entries = new List<CipherEntry>(entries);
        this.links = new List<EncodedDataBlock>(links);
        this.position = position;
        this.totalLength = totalLength;
    }

    public static CipherChain FromBytes(byte[] data, byte[] segmentBytes)
    {
        // The segment bytes are parsed first and then attached to the chain loaded from the whole
        // array.
        return Load(data, 0, data.Length, ChainSegment.Parse(segmentBytes));
    }

    public static CipherChain Open(object source)
    {
        // An existing chain is returned as the same instance, not a copy, so changes through the
        // result affect the caller's object.
        CipherChain chain = source as CipherChain;
        if (chain != null)
        {
            return chain;
        }

        BinaryReader reader = source as BinaryReader;
        if (reader != null)
        {
            return Read(reader);
        }

        Stream stream = source as Stream;
        if (stream != null)
        {
            return Read(stream);
        }

        byte[] data = source as byte[];
        if (data != null)
        {
            return FromBytes(data);
        }

        // Any other type, including null, lands here because every as-cast above yields null for
        // it.
        throw new ArgumentException(string.Format(StringTable.GetString(-301614885), source));
    }

    internal static CipherChain Read(BinaryReader reader)
    {
        // The stream must begin with a zero Int32, matching the leading 0 that Serialize appends
        // first.
        if (BinaryReaderExtensions.ReadInt32LittleEndian(reader) != 0)
        {
            throw new Exception(StringTable.GetString(-301614900));
        }

        // The same count sizes both lists, so a count below 1 makes the links capacity negative
        // and the List constructor throws.
        int count = BinaryReaderExtensions.ReadInt32LittleEndian(reader);
        long position = BinaryReaderExtensions.ReadInt64LittleEndian(reader);
        long totalLength = BinaryReaderExtensions.ReadInt64LittleEndian(reader);
        bool isSlice = reader.ReadBoolean();

        var entries = new List<CipherEntry>(count);
        for (int i = 0; i < count; i++)
        {
            entries.Add(CipherEntry.Read(reader));
        }

        // There is one link for each adjacent pair, so the loop starts at 1; for count 3 it reads
        // two links.
        var links = new List<EncodedDataBlock>(count - 1);
        for (int i = 1; i < count; i++)
        {
            links.Add(EncodedDataBlock.Read(reader));
        }

        // The stored count becomes blockCount, and entries are kept without Rebuild because they
        // were written for this position.
        return new CipherChain(count, entries, links, position, totalLength, isSlice);
    }

    internal static CipherChain FromBytes(byte[] data)
    {
        return Load(data, 0, data.Length);
    }

    internal static CipherChain Load(byte[] data, int offset, int count, ChainSegment segment)
    {
        // The chain is built first and the segment is attached afterwards.
        CipherChain chain = Load(data, offset, count);
        chain.segment = segment;
        return chain;
    }

    public int GetFormatVersion()
    {
        return blockCount;
    }

    public int GetBlockCount()
    {
        return blockCount;
    }

    public long GetPosition()
    {
        // Position changes under the same lock in Advance and Slice, so this read does not see a
        // value mid-update.
        lock (this)
        {
            return position;
        }
    }

    public SourceTargetPair[] ToKeyPairs()
    {
        lock (this)
        {
            // One pair per entry, in chain order, taken from each entry's preset and spec.
            int count = entries.Count;
            SourceTargetPair[] pairs = new SourceTargetPair[count];
            for (int i = 0; i < count; i++)
            {
                CipherEntry entry = entries[i];
                pairs[i] = new SourceTargetPair(entry.GetPreset(), entry.GetSpec());
            }
            return pairs;
        }
    }

    internal void Advance()
    {
        lock (this)
        {
            // Only the counter moves here; the entries are not rebuilt for the new position.
            position++;
        }
    }

    private static CipherChain Copy(CipherChain chain)
    {
        // A deep copy made through Serialize and FromBytes, so the result shares no lists or
        // entries with the source.
        return FromBytes(chain.Serialize());
    }

    protected void SetEntries(IList<CipherEntry> newEntries, IList<EncodedDataBlock> newLinks)
    {
        lock (this)
        {
            // Both lists are copied, so passing this chain's own lists (as Rebuild does) still
            // leaves it with fresh list objects.
            entries = new List<CipherEntry>(newEntries);
            links = new List<EncodedDataBlock>(newLinks);
        }
    }

    public bool IsSlice()
    {
        return isSlice;
    }

    public long GetTotalLength()
    {
        return totalLength;
    }

    /// <summary>
    /// Returns the positions still left before totalLength; with totalLength 100 and position 15 it
    /// gives 85.
    /// </summary>
    public long Timestamp()
    {
        return GetTotalLength() - GetPosition();
    }

    internal CipherEntry GetFirstEntry()
    {
        return entries[0];
    }

    /// <summary>
    /// Hands out the next length positions as a separate chain and moves this chain past them.
    /// Example: at position 10 with totalLength 100, Slice(5) returns a chain with position 10 and
    /// totalLength 15, and this chain moves to position 15.
    /// </summary>
    public CipherChain Slice(int length)
    {
        lock (this)
        {
            if (length < 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetString(-301615092), StringTable.GetString(-301986183));
            }
            // A slice may end exactly at totalLength but not past it; at position 95 of 100,
            // Slice(5) passes and Slice(6) throws.
            if (length > totalLength - position)
            {
                throw new ArgumentException(StringTable.GetString(-301614983), StringTable.GetString(-301615030));
            }

            long start = position;
            long end = position + length;
            // The position advances before the copy is made, so this chain never hands out the
            // same range twice.
            position = end;

            var entryCopy = new List<CipherEntry>(GetEntries());
            var linkCopy = new List<EncodedDataBlock>(GetLinks());
            // The slice is built from copies of the current entries and links, and Copy then gives
            // it its own serialized snapshot.
            CipherChain slice = Copy(new CipherChain(blockCount, entryCopy, linkCopy, start, end, true));
            // Re-derives this chain's entries for the advanced position; the slice already holds
            // the entries for its start.
            Rebuild();
            return slice;
        }
    }

    /// <summary>
    /// Returns the live list, not a copy, so a caller who changes it changes this chain.
    /// </summary>
    public IList<CipherEntry> GetEntries()
    {
        lock (this)
        {
            return entries;
        }
    }

    internal IList<EncodedDataBlock> GetLinks()
    {
        lock (this)
        {
            return links;
        }
    }

    /// <summary>
    /// Works from the low bits up: the last entry takes the lowest rank bits of position and each
    /// earlier entry takes the next bits. Example with two entries of rank 4 and position 35:
    /// counters[1] = 35 &amp; 15 = 3, remaining becomes 2, then counters[0] = 2 &amp; 15 = 2.
    /// </summary>
    private void Rebuild()
    {
        // current and entries refer to the same list here, so an item replaced below is also what
        // later steps read.
        IList<CipherEntry> current = GetEntries();
        long[] counters = new long[current.Count];
        long remaining = GetPosition();

        for (int i = current.Count - 1; i >= 0; i--)
        {
            FormatPreset preset = current[i].GetPreset();
            int mask = (1 << preset.GetRank()) - 1;
            counters[i] = remaining & mask;
            remaining >>= preset.GetRank();
        }

        // The first entry is compared against its counter minus one, and is rebuilt from its own
        // IV and key with the new counter.
        bool changed = false;
        CipherEntry first = GetFirstEntry();
        if (entries[0].GetCounter() - 1 != counters[0])
        {
            entries[0] = MerkleTreeBuilder.CreateHashState(first.GetPreset(), first.GetSpec(), (int)counters[0], first.GetIv(), first.GetKey());
            changed = true;
        }

        // Each later entry's key and IV are derived from the previous entry's IV, key and counter,
        // so the loop must run in order and after entry 0 is fixed.
        for (int c = 1; c < counters.Length; c++)
        {
            CipherEntry previous = entries[c - 1];
            int size = previous.GetSpec().GetLength();
            byte[] iv = new byte[16];
            byte[] key = new byte[size];

            var wrapper = new PacketWrapper(previous.GetIv(), previous.GetKey(), BigEndianWriters.CreateWriter(previous.GetSpec()));
            wrapper.SetSequenceNumber((int)counters[c - 1]);
            // A counter of -2 is set before both payload calls; the first call fills the key
            // buffer and the second fills a block whose first 16 bytes become the IV.
            wrapper.SetCounter(-2);
            wrapper.EncryptPayload(true, key, 0);
            byte[] block = new byte[size];
            wrapper.EncryptPayload(false, block, 0);
            Array.Copy(block, 0, iv, 0, iv.Length);

            // The last entry is compared against its stored counter directly, while the earlier
            // ones are compared against their counter minus one.
            bool counterMatches = c < counters.Length - 1
                ? counters[c] == entries[c].GetCounter() - 1
                : counters[c] == entries[c].GetCounter();

            // When the derived key or IV differs, the entry is replaced and the link to the entry
            // before it is recomputed from that entry and the new entry's hash node bytes.
            if (!(ArrayCopier.AreEqual(iv, entries[c].GetIv()) && ArrayCopier.AreEqual(key, entries[c].GetKey())))
            {
                entries[c] = MerkleTreeBuilder.CreateHashState(current[c].GetPreset(), current[c].GetSpec(), (int)counters[c], iv, key);
                links[c - 1] = MerkleTreeBuilder.ComputeTreeHash(entries[c - 1], entries[c].GetHashNode().GetBytes());
                changed = true;
            }
            else if (!counterMatches)
            {
                // Only the counter differs here, so the entry is rebuilt but its link is left
                // unchanged.
                entries[c] = MerkleTreeBuilder.CreateHashState(current[c].GetPreset(), current[c].GetSpec(), (int)counters[c], iv, key);
                changed = true;
            }
        }

        if (changed)
        {
            // Stores fresh copies of the lists, which were already changed in place above.
            SetEntries(entries, links);
        }
    }

    public ChainSegment GetKeyInfo()
    {
        lock (this)
        {
            // Built from blockCount and the first entry's hash node only; later entries and links
            // are not included.
            return new ChainSegment(blockCount, GetFirstEntry().GetHashNode());
        }
    }

    /// <summary>
    /// Re-derives the entry at index from the entry before it and resets its counter to 0, so index
    /// must be at least 1. The link at index - 1 is recomputed to match the new entry.
    /// </summary>
    internal void ReencryptEntry(int index)
    {
        BinaryRecord2 record = entries[index - 1].CreateRecord();
        int size = record.GetSpec().GetLength();
        PacketWrapper wrapper = record.CreateWrapper();
        // Uses the same counter value and the same pair of payload calls as Rebuild, so key and IV
        // are derived the same way.
        wrapper.SetCounter(-2);
        byte[] key = new byte[size];
        wrapper.EncryptPayload(true, key, 0);
        byte[] block = new byte[size];
        wrapper.EncryptPayload(false, block, 0);
        byte[] iv = new byte[16];
        Array.Copy(block, 0, iv, 0, iv.Length);

        var newEntries = new List<CipherEntry>(entries);
        CipherEntry entry = entries[index];
        newEntries[index] = MerkleTreeBuilder.CreateHashState(entry.GetPreset(), entry.GetSpec(), 0, iv, key);

        var newLinks = new List<EncodedDataBlock>(links);
        newLinks[index - 1] = MerkleTreeBuilder.ComputeTreeHash(newEntries[index - 1], newEntries[index].GetHashNode().GetBytes());

        // The fields receive new lists, so references returned earlier by GetEntries or GetLinks
        // keep the old contents.
        entries = new List<CipherEntry>(newEntries);
        links = new List<EncodedDataBlock>(newLinks);
    }

    /// <summary>
    /// Compares every field and both lists item by item, using each item's own Equals.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        CipherChain other = obj as CipherChain;
        return other != null
            && blockCount == other.blockCount
            && isSlice == other.isSlice
            && totalLength == other.totalLength
            && position == other.position
            && ListsEqual(entries, other.entries)
            && ListsEqual(links, other.links);
    }

    public override byte[] Serialize()
    {
        lock (this)
        {
            // Written in the field order Read expects: a leading 0, then count, position, total
            // length and the slice flag, followed by all entries and then all links.
            HashBuilder builder = HashBuilder.Create().Append(0).Append(blockCount).Append(position).Append(totalLength).Append(isSlice);
            foreach (CipherEntry entry in entries)
            {
                builder.Append((IPayloadHolder)entry);
            }
            foreach (EncodedDataBlock link in links)
            {
                builder.Append((IPayloadHolder)link);
            }
            return builder.ToArray();
        }
    }

    /// <summary>
    /// Hashes the list contents, so equal chains built from different lists give equal hashes.
    /// </summary>
    public override int GetHashCode()
    {
        // Combines the fields in a fixed order with the factor 31, so the same values always give
        // the same hash.
        int hash = blockCount;
        hash = 31 * hash + isSlice.GetHashCode();
        hash = 31 * hash + ListHash(entries);
        hash = 31 * hash + ListHash(links);
        hash = 31 * hash + totalLength.GetHashCode();
        hash = 31 * hash + position.GetHashCode();
        return hash;
    }

    protected object Duplicate()
    {
        return Copy(this);
    }

    public Decryptor Key()
    {
        int count = GetBlockCount();
        KeyPair[] pairs;
        CipherEntry last;

        lock (this)
        {
            // The usability check runs before position advances, so a failed check leaves the
            // chain unchanged.
            CipherEngine2.EnsureUsable(this);
            IList<CipherEntry> entryList = GetEntries();
            IList<EncodedDataBlock> linkList = GetLinks();
            last = GetEntries()[count - 1];
            pairs = new KeyPair[count - 1];
            // Pair c joins link c with the hash node of entry c + 1; with 3 entries this builds 2
            // pairs.
            for (int c = 0; c < count - 1; c++)
            {
                pairs[c] = new KeyPair(linkList[c], entryList[c + 1].GetHashNode());
            }
            // Advance takes the same lock again; C# locks are reentrant for the owning thread, so
            // this does not block.
            Advance();
        }

        // The derivation runs outside the lock, using the last entry and pairs captured while it
        // was held.
        return last.Key().Derive(pairs);
    }

    public byte[] Export(Decryptor decryptor)
    {
        try
        {
            return CipherEngine2.CreateExport(GetBlockCount(), decryptor).Serialize();
        }
        catch (IOException ex)
        {
            // IOException is wrapped with a message prefix, and the original exception is kept as
            // the inner exception.
            throw new Exception(StringTable.GetString(-301857967) + ex.Message, ex);
        }
    }

    private static bool ListsEqual<T>(IList<T> first, IList<T> second)
    {
        for (int i = 0; i < first.Count && i < second.Count; i++)
        {
            if (!Equals(first[i], second[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Folds item hashes left to right with factor 31, starting at 1; items with hashes 2 and 3
    /// give 31 × 1 + 2 = 33, then 31 × 33 + 3 = 1026.
    /// </summary>
    private static int ListHash<T>(IList<T> list)
    {
        int hash = 1;
        foreach (T item in list)
        {
            hash = 31 * hash + LazyHelpers.HashOrZero(item);
        }
        return hash;
    }
}
