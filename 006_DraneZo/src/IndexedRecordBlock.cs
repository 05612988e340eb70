using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads and writes a record body of three parts: a length, a maximum index with its list of short
/// values, and a run of StateRecord entries. The entries run until the end position that the length
/// gives. The write side only round-trips if GetIndexValues() holds exactly GetMaxIndex() + 1
/// values, because the read side always reads that many.
/// </summary>
internal sealed class IndexedRecordBlock : RecordBase
{
    private short maxIndex;

    private List<short> indexValues = new List<short>();

    private List<StateRecord> entries = new List<StateRecord>();

    internal short GetMaxIndex()
    {
        return maxIndex;
    }

    internal void SetMaxIndex(short value)
    {
        maxIndex = value;
    }

    internal List<short> GetIndexValues()
    {
        return indexValues;
    }

    internal void SetIndexValues(List<short> value)
    {
        indexValues = value;
    }

    internal List<StateRecord> GetEntries()
    {
        return entries;
    }

    internal void SetEntries(List<StateRecord> value)
    {
        entries = value;
    }

    private int ComputeLength()
    {
        // Counts 3, then 2 per index value and 20 per entry; two index values and one entry give
        // 27.
        return 3 + GetIndexValues().Count * 2 + GetEntries().Count * 20;
    }

    protected override void ReadBody(BinaryReader reader)
    {
        // Clearing first keeps a second read on the same instance from adding to the lists it
        // already holds.
        GetIndexValues().Clear();
        GetEntries().Clear();
        int length = BinaryHelper.dyuf(reader);
        // Marks where the entries end, measured from the position just after the length field, so
        // the entry loop below stops there.
        long num = reader.BaseStream.Position + length - 1;
        SetMaxIndex(BinaryHelper.dyug(reader));
        // The loop bound is inclusive, so a maximum index of 4 reads five shorts.
        for (int i = 0; i <= GetMaxIndex(); i++)
        {
            GetIndexValues().Add(reader.ReadInt16());
        }

        while (num > reader.BaseStream.Position)
        {
            StateRecord item = new StateRecord();
            item.__ncc97784028a2a2ffc65b1930(reader);
            GetEntries().Add(item);
        }
    }

    protected override void WriteBody(BinaryWriter writer)
    {
        // The stored length is one less than ComputeLength(), which matches the minus one in the
        // end position that ReadBody computes.
        BinaryHelper.dyui(writer, ComputeLength() - 1);
        BinaryHelper.dyuj(writer, GetMaxIndex());
        foreach (short item in GetIndexValues())
        {
            writer.Write(item);
        }

        foreach (StateRecord item2 in GetEntries())
        {
            item2.__ne615c8d6406eccdde53b4a9c(writer);
        }
    }
}
