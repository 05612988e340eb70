/*
 * Keeps a map from stream offsets to LengthPrefixedBlock entries and stores it in 512-byte blocks.
 * Three structures share the state: streamOffsets is searched with BinarySearch, entryIndices
 * holds the entry number for the offset at the same position, and entries holds distinct blocks,
 * reached by subtracting baseIndex from a stored number once TrimCommitted has dropped a prefix.
 * SetEntry and Append add mappings and reuse an equal entry found by FindEntryIndex, while
 * FindEntry and the range methods look entries up by offset. Write packs mappings into blocks
 * through WriteLookup and records a BlockIndex, and Read rebuilds the lists from such blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class EntryIndex2 : IOffsetSource
{
    #region Private Fields

    /// <summary>
    /// Offsets searched with BinarySearch, so they must stay in ascending order; each position
    /// lines up with the same position in entryIndices.
    /// </summary>
    private readonly List<long> streamOffsets;
    /// <summary>
    /// Stored entry numbers include baseIndex; an entry's list position is its stored number minus
    /// baseIndex.
    /// </summary>
    private readonly List<int> entryIndices;
    private readonly List<LengthPrefixedBlock> entries;
    private readonly ITimestampConverter converter;
    /// <summary>
    /// Set by MarkCommitPoint; TrimCommitted removes this many leading mappings.
    /// </summary>
    private int commitPoint;
    /// <summary>
    /// Count of entries removed from the front of entries by TrimCommitted, which keeps the stored
    /// entry numbers valid.
    /// </summary>
    private int baseIndex;

    private ValueTable valueTable    = new ValueTable();
    private Header2    header        = new Header2();

    /// <summary>
    /// While true, the next Append overwrites existing slots instead of adding new ones.
    /// </summary>
    private bool isFirstAppend = true;
    #endregion

    #region Constructors and Destructor

    public EntryIndex2(ITimestampConverter converter)
    {
        this.streamOffsets = new List<long>();
        this.entryIndices  = new List<int>();
        this.entries       = new List<LengthPrefixedBlock>();
        this.converter     = converter;

        // Adding ourself to the offset source list
        converter.GetOffsetSources().Add(this);
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Records the position of the last mapping; with 5 offsets commitPoint becomes 4, so a later
    /// TrimCommitted keeps that mapping and any added afterwards.
    /// </summary>
    internal void MarkCommitPoint()
    {
        this.commitPoint = this.streamOffsets.Count - 1;
    }

    /// <summary>
    /// Drops the mappings before the commit point, then drops the entries below the smallest
    /// remaining entry number. With baseIndex 0 and remaining numbers {3, 5}, removed is 3, entries
    /// loses its first three items and baseIndex becomes 3, so number 5 now maps to position 2.
    /// </summary>
    internal void TrimCommitted()
    {
        this.streamOffsets.RemoveRange(0, this.commitPoint);
        this.entryIndices.RemoveRange(0, this.commitPoint);
        // With no mappings left, nothing is removed from entries.
        int removed = this.entryIndices.Count > 0 ? this.entryIndices.Min() - this.baseIndex : 0;
        this.baseIndex += removed;
        this.entries.RemoveRange(0, removed);
    }

    internal List<long> GetTimestamps()
    {
        return this.streamOffsets;
    }

    internal List<int> GetEntryIndices()
    {
        return this.entryIndices;
    }

    internal List<LengthPrefixedBlock> GetEntries()
    {
        return this.entries;
    }

    internal ValueTable GetLookup()
    {
        return this.valueTable;
    }

    /// <summary>
    /// Returns the entry in force at streamOffset, which is an exact match or else the mapping with
    /// the greatest offset below it. With offsets {0, 100, 200} and streamOffset 150, BinarySearch
    /// returns ~2, so index 1 (offset 100) is used.
    /// </summary>
    internal LengthPrefixedBlock FindEntry(int streamOffset)
    {
        int index = this.streamOffsets.BinarySearch(streamOffset);

        if (index < 0)
        {
            index = (~index) - 1;
        }

        return this.entries[this.entryIndices[index] - this.baseIndex];
    }

    /// <summary>
    /// Collects entries from the mapping that covers startOffset up to, but not including, the
    /// first mapping at or after endOffset. With offsets {0, 100, 200} and the range 150 to 200,
    /// the start is 1 and the end is 2, so only the entry at offset 100 is returned. An entry
    /// shared by several mappings appears once for each of them.
    /// </summary>
    internal LengthPrefixedBlock[] GetEntriesInRange(long startOffset, long endOffset)
    {
        long startIndex = this.streamOffsets.BinarySearch(startOffset);

        if (startIndex < 0)
        {
            startIndex = (~startIndex) - 1;
        }

        // A start below every offset gives -1 here, and ~(-1) is 0, so the range begins at the
        // first mapping.
        if (startIndex == -1)
        {
            startIndex = ~startIndex;
        }

        long endIndex = this.streamOffsets.BinarySearch(endOffset);

        if (endIndex < 0)
        {
            endIndex = ~endIndex;
        }
        var result = new List<LengthPrefixedBlock>();
        for (long i = startIndex; i < endIndex; i++)
        {
            result.Add(this.entries[this.entryIndices[(int)i] - this.baseIndex]);
        }
        return result.ToArray();
    }

    /// <summary>
    /// Returns 0 when no mapping exists.
    /// </summary>
    internal long GetLastTimestamp()
    {
        if (this.streamOffsets.Count > 0)
        {
            return this.streamOffsets[this.streamOffsets.Count - 1];
        }
        return 0;
    }
    /// <summary>
    /// Unlike GetEntriesInRange, this includes the offset at endIndex, capped at the list length.
    /// With {0, 100, 200} and the range 150 to 250, start is 1 and end is ~3 turned into 3, so 100
    /// and 200 are returned; the range 150 to 200 returns the same two values.
    /// </summary>
    internal long[] GetTimestampsInRange(long startOffset, long endOffset)
    {
        long startIndex = this.streamOffsets.BinarySearch(startOffset);
        if (startIndex < 0)
        {
            startIndex = (~startIndex) - 1;
        }
        if (startIndex == -1)
        {
            startIndex = ~startIndex;
        }
        long endIndex = this.streamOffsets.BinarySearch(endOffset);
        if (endIndex < 0)
        {
            endIndex = ~endIndex;
        }

        var result = new List<long>();
        for (long i = startIndex; i <= endIndex && i < this.streamOffsets.Count; i++)
        {
            result.Add(this.streamOffsets[(int)i]);
        }
        return result.ToArray();
    }

    /// <summary>
    /// Resets the three lists and baseIndex together, so stored entry numbers are list positions
    /// again.
    /// </summary>
    private void Clear()
    {
        this.streamOffsets.Clear();
        this.entryIndices.Clear();
        this.entries.Clear();
        this.baseIndex = 0;
    }
    #endregion

    #region Object Members

    public List<long> GetOffsets()
    {
        return this.streamOffsets;
    }

    /// <summary>
    /// Compares the three lists element by element; baseIndex, commitPoint, valueTable and header
    /// are not part of the comparison.
    /// </summary>
    public override bool Equals(object obj)
    {
        EntryIndex2 other = obj as EntryIndex2;
        if (other == null)
        {
            return false;
        }

        // Lengths are compared first, so lists of different sizes return false.
        if (this.streamOffsets.Count != other.streamOffsets.Count || this.entries.Count != other.entries.Count || this.entryIndices.Count != other.entryIndices.Count)
        {
            return false;
        }

        for (int i = 0; i < this.streamOffsets.Count; i++)
        {
            if (!this.streamOffsets[i].Equals(other.streamOffsets[i]))
            {
                return false;
            }
        }

        for (int i = 0; i < this.entries.Count; i++)
        {
            if (!this.entries[i].Equals(other.entries[i]))
            {
                return false;
            }
        }

        for (int i = 0; i < this.entryIndices.Count; i++)
        {
            if (!this.entryIndices[i].Equals(other.entryIndices[i]))
            {
                return false;
            }
        }

        return true;
    }

    #endregion

    #region Static Methods
    /// <summary>
    /// Two more than the name length, so a 6-character name gives 8.
    /// </summary>
    public static short GetNameSize(BlockItem item)
    {
        return (short)(item.GetName().Length + 2);
    }
    /// <summary>
    /// Starts at 1 and adds each item's name size; two items named "ab" and "cdef" give 1 + 4 + 6 =
    /// 11.
    /// </summary>
    public static short ComputeRecordSize(LengthPrefixedBlock entry)
    {
        short size = 1;
        foreach (BlockItem item in entry.GetItems())
        {
            size += GetNameSize(item);
        }

        return size;
    }
    #endregion

    #region Private Methods

    internal LengthPrefixedBlock GetLastEntry()
    {
        return this.entries[this.entries.Count - 1];
    }

    /// <summary>
    /// Returns the list position of an equal stored entry, or appends the entry and returns its new
    /// position; callers add baseIndex themselves.
    /// </summary>
    private int GetOrAddEntry(LengthPrefixedBlock entry)
    {
        int index = FindEntryIndex(entry);
        if (index == -1)
        {
            index = this.entries.Count;
            this.entries.Add(entry);
        }
        return index;
    }

    public void SetEntry(long offset, LengthPrefixedBlock entry)
    {
        // Look up old entry
        int index = this.streamOffsets.BinarySearch(offset);

        // A new offset is inserted at its sorted position together with its entry number, which
        // keeps the two lists aligned; an existing offset only has its entry number replaced.
        if (index < 0)
        {
            index = ~index;
            this.streamOffsets.Insert(index, offset);
            this.entryIndices.Insert(index, GetOrAddEntry(entry) + this.baseIndex);
        }
        else
        {
            this.entryIndices[index] = GetOrAddEntry(entry) + this.baseIndex;
        }
    }

    /// <summary>
    /// Replaces the greatest offset in place, without re-sorting.
    /// </summary>
    internal void SetLastTimestamp(long value)
    {
        this.streamOffsets[this.streamOffsets.Count - 1] = value;
    }

    public short MeasureText(string key, string value)
    {
        return (short)this.GetLookup().GetFaceIndex(key, value);
    }

    public short MeasureStyled(StyledFont font, bool isBold, ref FontMetrics2 metrics, string text, ref float width, float size)
    {
        return (short)this.GetLookup().ResolveFont(font, isBold, ref metrics, text, ref width, size);
    }

    /// <summary>
    /// Adds a mapping at the end without sorting, so offsets have to arrive in ascending order for
    /// the binary searches to stay valid. When isNew is true the entry is added without looking for
    /// an equal one.
    /// </summary>
    public void Append(LengthPrefixedBlock entry, long streamOffset, bool isNew)
    {
        // The first call writes into entries slot 0 and streamOffsets slot 1 instead of adding,
        // and adds nothing to entryIndices.
        if (this.isFirstAppend)
        {
            this.entries[0] = entry;
            this.streamOffsets[1] = streamOffset;
            this.isFirstAppend = false;
            return;
        }

        // Look up old entry
        int index = isNew ? -1 : FindEntryIndex(entry);
        if (index == -1)
        {
            index = this.entries.Count;
            this.entries.Add(entry);
        }

        this.entryIndices.Add(index + this.baseIndex);
        this.streamOffsets.Add(streamOffset);
    }

    /// <summary>
    /// Writes the header, then packs the mappings into 512-byte blocks. Each mapping costs 17
    /// bytes, plus its entry's record size the first time that entry number appears in the current
    /// block; dataOffsets remembers where each record sits in data, so later mappings to the same
    /// entry point at it.
    /// </summary>
    public void Write(PackageArchive archive)
    {
        archive.RecordEntry(this.header);

        BlockIndex blockIndex = new BlockIndex(0L);
        Dictionary<int, long> dataOffsets = new Dictionary<int, long>();
        List<int> pending = new List<int>();
        short blockSize = 0;
        MemoryStream data = new MemoryStream();
        ShortLongPayload payload = new ShortLongPayload();

        for (int i = 0; i < this.entryIndices.Count; i++)
        {
            short recordSize = 0;
            if (!dataOffsets.ContainsKey(this.entryIndices[i]))
            {
                recordSize = ComputeRecordSize(this.entries[this.entryIndices[i] - this.baseIndex]);
            }

            short totalSize = 17;
            if (recordSize != 0)
            {
                totalSize += recordSize;
            }

            // If the mapping would push the block past 511 bytes, counting 5 bytes of slack, the
            // current offset closes the block as its boundary, the block is flushed, and i--
            // retries the same mapping in a fresh block. With blockSize 480, a bare 17-byte
            // mapping gives 502 and fits, but adding a 20-byte record gives 522 and flushes.
            if (blockSize + totalSize + 5 > 511)
            {
                payload.GetLongEntries().Add(this.converter.Encode(this.streamOffsets[i]));
                WriteLookup(archive.GetTailWriter(), blockIndex, dataOffsets, pending, data, payload);
                pending.Clear();
                dataOffsets.Clear();
                blockSize = 0;
                data = new MemoryStream();
                payload = new ShortLongPayload();

                // The entry goes into the next block
                i--;
            }
            else
            {
                if (recordSize != 0)
                {
                    BinaryWriter writer = new BinaryWriter(data);
                    // Records start at even positions because WriteLookup stores their offsets
                    // halved; a padding value fills the odd byte.
                    if (data.Position % 2L != 0L)
                    {
                        BinaryHelper.WriteValue(writer, 0);
                    }

                    long position = data.Position;

                    this.entries[this.entryIndices[i] - this.baseIndex].Write(writer);

                    dataOffsets[this.entryIndices[i]] = position;
                }
                payload.GetLongEntries().Add(this.converter.Encode(this.streamOffsets[i]));
                pending.Add(this.entryIndices[i]);
                // Recomputed as 17 bytes per mapping plus the data length plus 1; 3 mappings and
                // 40 bytes of data give 92.
                blockSize = (short)(pending.Count * 17 + data.Length + 1L);
            }
        }

        // The last, partly filled block closes with the final offset as its boundary.
        if (blockSize < 511)
        {
            payload.GetLongEntries().Add(this.converter.Encode(this.streamOffsets[this.streamOffsets.Count - 1]));
            WriteLookup(archive.GetTailWriter(), blockIndex, dataOffsets, pending, data, payload);
        }

        // The block index is recorded after all blocks, since WriteLookup fills in its block list
        // and boundaries.
        archive.RecordEntry(blockIndex);
    }

    /// <summary>
    /// Writes one block at the writer's current position: the payload with the count, the halved
    /// record offsets and the encoded offsets, then the data at lnut, then moves to the next
    /// 512-byte block. lnut is 17 bytes per mapping plus 4, rounded up to even; with 3 mappings 55
    /// becomes 56, and a record at data offset 10 is stored as (10 + 56) / 2 = 33.
    /// </summary>
    private static void WriteLookup(BinaryWriter writer, BlockIndex blockIndex, Dictionary<int, long> dataOffsets, List<int> pending, MemoryStream data, ShortLongPayload payload)
    {
        long tempPosition = writer.BaseStream.Position;

        payload.SetEntryCount((short)pending.Count);

        int lnut = (pending.Count * 17 + 4);
        if (lnut % 2 != 0)
        {
            lnut++;
        }

        int i = 0;
        for (; i < pending.Count; i++)
        {
            payload.GetShortEntries().Add((short)((dataOffsets[pending[i]] + lnut) / 2L));
        }

        payload.Write(writer);

        writer.BaseStream.Position = (tempPosition + lnut);
        writer.Write(data.ToArray());

        writer.BaseStream.Position = (tempPosition + 512L);

        BlockEntry entry = new BlockEntry();
        // The block number is the start position divided by 512, so position 1536 gives block 3.
        entry.SetBlockNumber((int)(tempPosition >> 9));

        blockIndex.GetBlocks().Add(entry);

        // If this our first block
        if (blockIndex.GetBoundaries().Count == 0)
        {
            blockIndex.GetBoundaries().Add(payload.GetLongEntries()[0]);
        }

        // Each block adds its closing offset, and the first block also adds its opening offset, so
        // n blocks give n + 1 boundaries.
        blockIndex.GetBoundaries().Add(payload.GetLongEntries()[payload.GetLongEntries().Count - 1]);
    }

    internal static void ValidateName(BlockItem item)
    {
    }

    /// <summary>
    /// Linear search with Equals; it returns a list position not adjusted by baseIndex, or -1.
    /// </summary>
    private int FindEntryIndex(LengthPrefixedBlock entry)
    {
        for (int i = 0; i < this.entries.Count; i++)
        {
            if (this.entries[i].Equals(entry))
            {
                return i;
            }
        }
        return -1;
    }

    internal void ReadHeader(PackageArchive archive)
    {
        archive.GetContentReader().BaseStream.Seek(archive.GetManifest().FontTableOffset, SeekOrigin.Begin);
        FontTable table = new FontTable();
        table.Read(archive.GetContentReader());
    }

    /// <summary>
    /// Reads the header and value table, clears the lists, then walks each block listed in the
    /// BlockIndex read at IndexOffset. In each block, every encoded offset except the last is
    /// decoded and paired with a record read from the block; the last offset is only a closing
    /// boundary. Only the final block's boundary is added after the loop.
    /// </summary>
    public void Read(PackageArchive archive)
    {
        archive.GetContentReader().BaseStream.Position = archive.GetManifest().HeaderOffset;

        this.header.Read(archive.GetContentReader());

        this.GetLookup().LoadStream(archive);

        // Clear resets baseIndex to 0, so the entry numbers added below are plain list positions.
        this.Clear();

        archive.GetContentReader().BaseStream.Seek(archive.GetManifest().IndexOffset, SeekOrigin.Begin);

        BlockIndex blockIndex = new BlockIndex(archive.GetManifest().IndexBase);
        blockIndex.Read(archive.GetContentReader());

        long lastValue = 0L;

        foreach (BlockEntry block in blockIndex.GetBlocks())
        {
            // Offset of current block
            long baseOffset = block.GetBlockNumber() * 512;
            archive.GetIndexReader().BaseStream.Position = baseOffset;

            ShortLongPayload payload = new ShortLongPayload();
            payload.Read(archive.GetIndexReader());

            Dictionary<long, int> dictionary = new Dictionary<long, int>();

            int i = 0;

            for (; i < payload.GetLongEntries().Count - 1; i++)
            {
                try
                {
                    this.streamOffsets.Add(this.converter.Decode(payload.GetLongEntries()[i]));
                }
                catch (ArgumentException)
                {
                    // An offset the converter rejects is skipped together with its entry; nothing
                    // was added for it, so both lists stay aligned.
                    continue;
                }

                // Short entries are offsets in 2-byte units from the block start, so block 3 with
                // entry 33 is read at 1536 + 66 = 1602.
                long offset = baseOffset + payload.GetShortEntries()[i] * 2;

                // The dictionary lets a record shared within this block be read only once, while
                // FindEntryIndex still merges equal entries across blocks.
                if (!dictionary.ContainsKey(offset))
                {
                    archive.GetIndexReader().BaseStream.Position = offset;

                    LengthPrefixedBlock entry = new LengthPrefixedBlock();
                    entry.Read(archive.GetIndexReader());

                    int index = FindEntryIndex(entry);

                    if (index == -1)
                    {
                        index = this.entries.Count;
                        this.entries.Add(entry);
                    }

                    dictionary.Add(offset, index);

                    this.entryIndices.Add(index);
                }
                else
                {
                    this.entryIndices.Add(dictionary[offset]);
                }
            }
            // Overwritten for each block, so only the final block's closing boundary is decoded
            // after the loop.
            lastValue = payload.GetLongEntries()[payload.GetLongEntries().Count - 1];
        }
        this.streamOffsets.Add(this.converter.Decode(lastValue));
    }
    #endregion
}
