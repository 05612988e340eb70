/// <summary>
/// Load seeks to the Checksum position and reads two unsigned 16-bit counts, itemCount and
/// pairCount. It then reads itemCount − 1 values followed by pairCount two-field pairs; for
/// example, counts 3 and 2 read 2 values and then 4 more fields. When itemCount is 0 or 1 no values
/// are read. The pairs are checked against itemCount with ValidateItemsWithin. Load appends to the
/// lists, so a second call accumulates entries. GetValues returns a new array each time.
/// </summary>
internal sealed class PairTable2 : BoundedSequence
{
    private int itemCount;

    private System.Collections.Generic.List<IndexPair2> pairs = new System.Collections.Generic.List<IndexPair2>();

    private System.Collections.Generic.List<ushort> values = new System.Collections.Generic.List<ushort>();

    public PairTable2()
    {
    }

    public int GetItemCount()
    {
        return itemCount;
    }

    public int GetPairCount()
    {
        return pairs.Count;
    }

    public IndexPair2 GetPair(int index)
    {
        return pairs[index];
    }

    public int GetValueCount()
    {
        return values.Count;
    }

    public ushort GetValue(int index)
    {
        return values[index];
    }

    public ushort[] GetValues()
    {
        return values.ToArray();
    }

    internal override void Load(BigEndianReader reader)
    {
        reader.Seek(Checksum);
        itemCount = reader.ReadUInt16();
        int pairCount = reader.ReadUInt16();
        for (int i = 0; i < itemCount - 1; i++)
        {
            values.Add(reader.ReadUInt16());
        }
        for (int j = 0; j < pairCount; j++)
        {
            ushort item = reader.ReadUInt16();
            ushort value = reader.ReadUInt16();
            pairs.Add(new IndexPair2(item, value));
        }
        ValidateItemsWithin(pairs, itemCount);
    }
}
