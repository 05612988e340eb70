/// <summary>
/// A binary record whose body is a 16-bit byte length followed by a sequence of BlockItems. Reading
/// trusts the stored length to decide how many items follow. Writing emits the stored length as is,
/// so after changing the items, ComputeDataLength must be called before WriteBody for the header to
/// describe the body.
/// </summary>
internal sealed class LengthPrefixedBlock : RecordBase {
    private short dataLength;
    private global::System.Collections.Generic.List<BlockItem> items;

    internal LengthPrefixedBlock()
    {
        items = new global::System.Collections.Generic.List<BlockItem>();
    }

    internal short GetDataLength()
    {
        short result = dataLength;
        return result;
    }

    internal void SetDataLength(short value)
    {
        dataLength = value;
    }

    internal global::System.Collections.Generic.List<BlockItem> GetItems()
    {
        // Returns the live list, so callers can add or remove items, which makes the stored length
        // stale.
        global::System.Collections.Generic.List<BlockItem> result = items;
        return result;
    }

    protected override void ReadBody(global::System.IO.BinaryReader reader)
    {
        dataLength = BinaryHelper.ReadInt16(reader);
        // The end is measured from just after the length field. A zero or negative length reads no
        // items.
        long end = reader.BaseStream.Position + dataLength;
        // An item whose read crosses the end is still read in full, and the loop then stops.
        while (reader.BaseStream.Position < end)
        {
            BlockItem item = new BlockItem();
            item.Read(reader);
            items.Add(item);
        }
    }

    protected override void WriteBody(global::System.IO.BinaryWriter writer)
    {
        BlockItem item = default(BlockItem);
        // The cached length is written without being recomputed from the items.
        BinaryHelper.WriteInt16(writer, dataLength);
        global::System.Collections.Generic.List<BlockItem> list = GetItems();
        global::System.Collections.Generic.List<BlockItem>.Enumerator enumerator = list.GetEnumerator();
        while (enumerator.MoveNext())
        {
            item = enumerator.Current;
            item.Write(writer);
        }
    }

    public override bool Equals(object obj)
    {
        LengthPrefixedBlock other = obj as LengthPrefixedBlock;
        if (other == null)
        {
            return false;
        }

        if (!dataLength.Equals(other.dataLength))
        {
            return false;
        }

        if (items.Count != other.items.Count)
        {
            return false;
        }

        // Items are compared pairwise in order, so the same items in a different order are
        // unequal.
        for (int i = 0; i < GetItems().Count; i++)
        {
            if (!items[i].Equals(other.items[i]))
            {
                return false;
            }
        }

        return true;
    }

    internal void ComputeDataLength()
    {
        BlockItem item = default(BlockItem);
        // Resets the length and sums each item's length. For example, items of lengths 3 and 4
        // give 7. The running sum is kept in a short.
        dataLength = 0;
        global::System.Collections.Generic.List<BlockItem> list = items;
        global::System.Collections.Generic.List<BlockItem>.Enumerator enumerator = list.GetEnumerator();
        while (enumerator.MoveNext())
        {
            item = enumerator.Current;
            dataLength += item.GetLength();
        }
    }
}
