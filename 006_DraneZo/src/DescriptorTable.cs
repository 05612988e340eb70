/*
 * Holds a fixed table that pairs numeric keys with single mapped values or marks them reserved,
 * and an index that splits a key space into blocks. BlockIndex keeps sorted start keys beside
 * their blocks, plus one trailing key that closes the last block, so after Load the keys list
 * holds one more entry than the blocks list and each Append keeps that balance. Lookups
 * binary-search the keys. Save writes each block to the saver's metadata stream and gathers keys
 * and block offsets into one IndexedRecord. Load reads that record back from the content stream
 * and seeks to each block's offset.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class DescriptorTable : RangeTableBase<DescriptorTable> {
    /// <summary>
    /// Builds the entries as one array in ascending, gap-free key order from 120089 to 120190; each
    /// single key gets an IndexComparer, and only the run 120135 to 120137 shares one
    /// RangeValidator and one Reserved entry.
    /// </summary>
    protected override ResolvedBinding[] BuildEntries()
    {
        // A Mapped entry's value rises by one per key and wraps from 122 back to 97: 120094 gives
        // 97, 120119 gives 122 and 120120 restarts at 97. Reserved entries such as 120093, 120122
        // and 120133 carry no value but still use up a step, so 120121 gives 98 and 120123 gives
        // 100.
        return [new ResolvedBinding(new IndexComparer(120089), EntryFlags.Mapped, [118]),
new ResolvedBinding(new IndexComparer(120090), EntryFlags.Mapped, [119]),
new ResolvedBinding(new IndexComparer(120091), EntryFlags.Mapped, [120]),
new ResolvedBinding(new IndexComparer(120092), EntryFlags.Mapped, [121]),
new ResolvedBinding(new IndexComparer(120093), EntryFlags.Reserved),
new ResolvedBinding(new IndexComparer(120094), EntryFlags.Mapped, [97]),
new ResolvedBinding(new IndexComparer(120095), EntryFlags.Mapped, [98]),
new ResolvedBinding(new IndexComparer(120096), EntryFlags.Mapped, [99]),
new ResolvedBinding(new IndexComparer(120097), EntryFlags.Mapped, [100]),
new ResolvedBinding(new IndexComparer(120098), EntryFlags.Mapped, [101]),
new ResolvedBinding(new IndexComparer(120099), EntryFlags.Mapped, [102]),
new ResolvedBinding(new IndexComparer(120100), EntryFlags.Mapped, [103]),
new ResolvedBinding(new IndexComparer(120101), EntryFlags.Mapped, [104]),
new ResolvedBinding(new IndexComparer(120102), EntryFlags.Mapped, [105]),
new ResolvedBinding(new IndexComparer(120103), EntryFlags.Mapped, [106]),
new ResolvedBinding(new IndexComparer(120104), EntryFlags.Mapped, [107]),
new ResolvedBinding(new IndexComparer(120105), EntryFlags.Mapped, [108]),
new ResolvedBinding(new IndexComparer(120106), EntryFlags.Mapped, [109]),
new ResolvedBinding(new IndexComparer(120107), EntryFlags.Mapped, [110]),
new ResolvedBinding(new IndexComparer(120108), EntryFlags.Mapped, [111]),
new ResolvedBinding(new IndexComparer(120109), EntryFlags.Mapped, [112]),
new ResolvedBinding(new IndexComparer(120110), EntryFlags.Mapped, [113]),
new ResolvedBinding(new IndexComparer(120111), EntryFlags.Mapped, [114]),
new ResolvedBinding(new IndexComparer(120112), EntryFlags.Mapped, [115]),
new ResolvedBinding(new IndexComparer(120113), EntryFlags.Mapped, [116]),
new ResolvedBinding(new IndexComparer(120114), EntryFlags.Mapped, [117]),
new ResolvedBinding(new IndexComparer(120115), EntryFlags.Mapped, [118]),
new ResolvedBinding(new IndexComparer(120116), EntryFlags.Mapped, [119]),
new ResolvedBinding(new IndexComparer(120117), EntryFlags.Mapped, [120]),
new ResolvedBinding(new IndexComparer(120118), EntryFlags.Mapped, [121]),
new ResolvedBinding(new IndexComparer(120119), EntryFlags.Mapped, [122]),
new ResolvedBinding(new IndexComparer(120120), EntryFlags.Mapped, [97]),
new ResolvedBinding(new IndexComparer(120121), EntryFlags.Mapped, [98]),
new ResolvedBinding(new IndexComparer(120122), EntryFlags.Reserved),
new ResolvedBinding(new IndexComparer(120123), EntryFlags.Mapped, [100]),
new ResolvedBinding(new IndexComparer(120124), EntryFlags.Mapped, [101]),
new ResolvedBinding(new IndexComparer(120125), EntryFlags.Mapped, [102]),
new ResolvedBinding(new IndexComparer(120126), EntryFlags.Mapped, [103]),
new ResolvedBinding(new IndexComparer(120127), EntryFlags.Reserved),
new ResolvedBinding(new IndexComparer(120128), EntryFlags.Mapped, [105]),
new ResolvedBinding(new IndexComparer(120129), EntryFlags.Mapped, [106]),
new ResolvedBinding(new IndexComparer(120130), EntryFlags.Mapped, [107]),
new ResolvedBinding(new IndexComparer(120131), EntryFlags.Mapped, [108]),
new ResolvedBinding(new IndexComparer(120132), EntryFlags.Mapped, [109]),
new ResolvedBinding(new IndexComparer(120133), EntryFlags.Reserved),
new ResolvedBinding(new IndexComparer(120134), EntryFlags.Mapped, [111]),
new ResolvedBinding(new RangeValidator(120135, 120137), EntryFlags.Reserved),
new ResolvedBinding(new IndexComparer(120138), EntryFlags.Mapped, [115]),
new ResolvedBinding(new IndexComparer(120139), EntryFlags.Mapped, [116]),
new ResolvedBinding(new IndexComparer(120140), EntryFlags.Mapped, [117]),
new ResolvedBinding(new IndexComparer(120141), EntryFlags.Mapped, [118]),
new ResolvedBinding(new IndexComparer(120142), EntryFlags.Mapped, [119]),
new ResolvedBinding(new IndexComparer(120143), EntryFlags.Mapped, [120]),
new ResolvedBinding(new IndexComparer(120144), EntryFlags.Mapped, [121]),
new ResolvedBinding(new IndexComparer(120145), EntryFlags.Reserved),
new ResolvedBinding(new IndexComparer(120146), EntryFlags.Mapped, [97]),
new ResolvedBinding(new IndexComparer(120147), EntryFlags.Mapped, [98]),
new ResolvedBinding(new IndexComparer(120148), EntryFlags.Mapped, [99]),
new ResolvedBinding(new IndexComparer(120149), EntryFlags.Mapped, [100]),
new ResolvedBinding(new IndexComparer(120150), EntryFlags.Mapped, [101]),
new ResolvedBinding(new IndexComparer(120151), EntryFlags.Mapped, [102]),
new ResolvedBinding(new IndexComparer(120152), EntryFlags.Mapped, [103]),
new ResolvedBinding(new IndexComparer(120153), EntryFlags.Mapped, [104]),
new ResolvedBinding(new IndexComparer(120154), EntryFlags.Mapped, [105]),
new ResolvedBinding(new IndexComparer(120155), EntryFlags.Mapped, [106]),
new ResolvedBinding(new IndexComparer(120156), EntryFlags.Mapped, [107]),
new ResolvedBinding(new IndexComparer(120157), EntryFlags.Mapped, [108]),
new ResolvedBinding(new IndexComparer(120158), EntryFlags.Mapped, [109]),
new ResolvedBinding(new IndexComparer(120159), EntryFlags.Mapped, [110]),
new ResolvedBinding(new IndexComparer(120160), EntryFlags.Mapped, [111]),
new ResolvedBinding(new IndexComparer(120161), EntryFlags.Mapped, [112]),
new ResolvedBinding(new IndexComparer(120162), EntryFlags.Mapped, [113]),
new ResolvedBinding(new IndexComparer(120163), EntryFlags.Mapped, [114]),
new ResolvedBinding(new IndexComparer(120164), EntryFlags.Mapped, [115]),
new ResolvedBinding(new IndexComparer(120165), EntryFlags.Mapped, [116]),
new ResolvedBinding(new IndexComparer(120166), EntryFlags.Mapped, [117]),
new ResolvedBinding(new IndexComparer(120167), EntryFlags.Mapped, [118]),
new ResolvedBinding(new IndexComparer(120168), EntryFlags.Mapped, [119]),
new ResolvedBinding(new IndexComparer(120169), EntryFlags.Mapped, [120]),
new ResolvedBinding(new IndexComparer(120170), EntryFlags.Mapped, [121]),
new ResolvedBinding(new IndexComparer(120171), EntryFlags.Mapped, [122]),
new ResolvedBinding(new IndexComparer(120172), EntryFlags.Mapped, [97]),
new ResolvedBinding(new IndexComparer(120173), EntryFlags.Mapped, [98]),
new ResolvedBinding(new IndexComparer(120174), EntryFlags.Mapped, [99]),
new ResolvedBinding(new IndexComparer(120175), EntryFlags.Mapped, [100]),
new ResolvedBinding(new IndexComparer(120176), EntryFlags.Mapped, [101]),
new ResolvedBinding(new IndexComparer(120177), EntryFlags.Mapped, [102]),
new ResolvedBinding(new IndexComparer(120178), EntryFlags.Mapped, [103]),
new ResolvedBinding(new IndexComparer(120179), EntryFlags.Mapped, [104]),
new ResolvedBinding(new IndexComparer(120180), EntryFlags.Mapped, [105]),
new ResolvedBinding(new IndexComparer(120181), EntryFlags.Mapped, [106]),
new ResolvedBinding(new IndexComparer(120182), EntryFlags.Mapped, [107]),
new ResolvedBinding(new IndexComparer(120183), EntryFlags.Mapped, [108]),
new ResolvedBinding(new IndexComparer(120184), EntryFlags.Mapped, [109]),
new ResolvedBinding(new IndexComparer(120185), EntryFlags.Mapped, [110]),
new ResolvedBinding(new IndexComparer(120186), EntryFlags.Mapped, [111]),
new ResolvedBinding(new IndexComparer(120187), EntryFlags.Mapped, [112]),
new ResolvedBinding(new IndexComparer(120188), EntryFlags.Mapped, [113]),
new ResolvedBinding(new IndexComparer(120189), EntryFlags.Mapped, [114]),
new ResolvedBinding(new IndexComparer(120190), EntryFlags.Mapped, [115])];
    }
}
/// <summary>
/// Listener that addresses blocks by start key: keys[i] opens blocks[i] and the final key bounds
/// the last block, so keys [0, 10, 20] with blocks [A, B] put 0 to 9 in A and 10 upward in B.
/// </summary>
internal sealed class BlockIndex : ListenerBase {
    /// <summary>
    /// Must stay sorted ascending for FindBlock's BinarySearch; Append only adds at the end, so
    /// callers keep the order by passing growing keys.
    /// </summary>
    private List<long> keys;
    private List<RecordCollection2> blocks;
    /// <summary>
    /// Set once Append has dropped the placeholder first block; Clear does not reset it, so that
    /// drop happens at most once per instance, even across Load.
    /// </summary>
    private bool firstEntryRemoved;

    private Container container;
    /// <summary>
    /// Adds itself to the owner's listener list, so the container can notify it from construction
    /// on.
    /// </summary>
    public BlockIndex(Container owner)
    {
        keys = new List<long>();
        blocks = new List<RecordCollection2>();
        owner.GetListeners().Add(this);
        container = owner;
    }

    /// <summary>
    /// Returns the live list, not a copy, so a caller's changes affect lookups and saving.
    /// </summary>
    public List<RecordCollection2> GetBlocks() => blocks;

    public List<long> GetKeys() => keys;

    /// <summary>
    /// Equal when keys and blocks match element by element in order; firstEntryRemoved and the
    /// container are not compared.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is not BlockIndex other)
        {
            return false;
        }
        if (other.keys.Count != keys.Count || other.blocks.Count != blocks.Count)
        {
            return false;
        }
        for (int i = 0; i < keys.Count; i++)
        {
            if (!keys[i].Equals(other.keys[i]))
            {
                return false;
            }
        }
        for (int j = 0; j < blocks.Count; j++)
        {
            if (!blocks[j].Equals(other.blocks[j]))
            {
                return false;
            }
        }
        return true;
    }

    private void Clear()
    {
        keys.Clear();
        blocks.Clear();
    }

    /// <summary>
    /// Same list as GetKeys; anyone changing it must keep it sorted.
    /// </summary>
    public List<long> GetKeyView()
    {
        return keys;
    }

    internal RecordCollection2 FindBlock(long key)
    {
        // For a missing key BinarySearch returns the complement of the insertion point, and one
        // less than that point is the last key below the search key. With keys [0, 10, 20], 15
        // yields ~2, giving index 1 and block B; an exact hit on 10 also gives 1.
        long index = keys.BinarySearch(key);
        if (index < 0)
        {
            index = ~index - 1;
        }
        return blocks[(int)index];
    }

    internal void SetLastKey(long key)
    {
        // Moves the closing bound of the last block; needs at least one key.
        keys[keys.Count - 1] = key;
    }

    /// <summary>
    /// The block goes in first and its key becomes the new trailing bound, so the previous trailing
    /// key turns into this block's start.
    /// </summary>
    public void Append(RecordCollection2 block, long key)
    {
        blocks.Add(block);
        // One-time case: with keys [0, 1] and one block, appending Y with key 5 drops the first
        // block and the bound 1, leaving keys [0, 5] and blocks [Y] instead of three keys and two
        // blocks.
        if (!firstEntryRemoved && keys.Count == 2 && keys[1] == 1)
        {
            keys.RemoveAt(1);
            blocks.RemoveAt(0);
            firstEntryRemoved = true;
        }
        keys.Add(key);
    }

    public void Save(DocumentSaver2 saver)
    {
        IndexedRecord record = new IndexedRecord(0L);
        int index = 0;
        while (index < blocks.Count)
        {
            record.GetLongList().Add(keys[index]);
            // Read before WriteTo so the stored offset points at the block's first byte; it is
            // kept as the revision that Load seeks back to.
            long position = saver.GetMetadataWriter().BaseStream.Position;
            blocks[index].WriteTo(saver.GetMetadataWriter());
            SerializedRecord2 offsetRecord = new SerializedRecord2();
            offsetRecord.SetRevision((int)position);
            record.GetRecordList().Add(offsetRecord);
            index++;
        }
        // Adds the closing key, so the record holds one more key than offsets; needs a non-empty
        // key list.
        record.GetLongList().Add(keys[keys.Count - 1]);
        saver.RecordObject(record);
    }

    /// <summary>
    /// Rebuilds both lists: the IndexedRecord comes from the content stream at the document index's
    /// offset, and each block comes from the metadata stream at its stored offset.
    /// </summary>
    public void Load(DocumentSaver2 saver)
    {
        // Clears first so loading replaces the current entries instead of adding to them.
        Clear();
        saver.GetContentReader().BaseStream.Seek(saver.GetDocumentIndex().IndexOffset, SeekOrigin.Begin);
        IndexedRecord record = new IndexedRecord(saver.GetDocumentIndex().IndexCount);
        record.ReadFrom(saver.GetContentReader());
        // Stops one short of the key count because the last key has no block; it is added after
        // the loop.
        for (int i = 0; i < record.GetLongList().Count - 1; i++)
        {
            saver.GetMetadataReader().BaseStream.Position = ((SerializedRecord2)record.GetRecordList()[i]).Revision();
            RecordCollection2 block = new RecordCollection2();
            block.ReadFrom(saver.GetMetadataReader());
            blocks.Add(block);
            keys.Add(record.GetLongList()[i]);
        }
        keys.Add(record.GetLongList()[record.GetLongList().Count - 1]);
    }
}
