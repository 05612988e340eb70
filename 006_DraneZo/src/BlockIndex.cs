/*
 * Index block with long keys and BlockEntry items, supplying the base class's key and item read
 * and write hooks and exposing both lists.
 */
#pragma warning disable 1591
internal sealed class BlockIndex : IndexedBlockBase
{
    internal BlockIndex(long a) : base(a)
    {
        SetKeySize(4L);
    }

    internal System.Collections.Generic.List<long> GetKeys()
    {
        return Keys;
    }

    internal System.Collections.Generic.List<RecordBase> GetItems()
    {
        return Items;
    }

    protected override object ReadKey(System.IO.BinaryReader a)
    {
        return BinaryHelper.ReadLong(a);
    }

    protected override object ReadItem(System.IO.BinaryReader a)
    {
        long b = a.BaseStream.Position;
        BlockEntry c = new BlockEntry();
        c.Read(a);
        // Moves to the end of the fixed-size slot, whatever BlockEntry.Read consumed; e.g.
        // starting at position 100 with an item size of 16, the next item is read from 116.
        a.BaseStream.Position = b + GetItemSize();
        return c;
    }

    protected override void WriteKey(System.IO.BinaryWriter a, object b)
    {
        BinaryHelper.WriteLong(a, (long)b);
    }

    protected override void WriteItem(System.IO.BinaryWriter a, object b)
    {
        BlockEntry c = (BlockEntry)b;
        c.Write(a);
    }

}
#pragma warning restore 1591
