/*
 * Reads and writes a run of BlockItem records padded to an even byte count. The declared length
 * must be set before ReadData, because it bounds how many bytes of records are read.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class PaddedRecordList : RecordBase
{
    private List<BlockItem> records = new List<BlockItem>();

    private ushort declaredLength;

    public List<BlockItem> GetRecords()
    {
        return records;
    }

    public void SetRecords(List<BlockItem> value)
    {
        records = value;
    }

    internal ushort GetDeclaredLength()
    {
        return declaredLength;
    }

    internal void SetDeclaredLength(ushort value)
    {
        declaredLength = value;
    }

    protected override void ReadData(BinaryReader reader)
    {
        long position = reader.BaseStream.Position;
        // Reading stops once the position reaches start plus declared length; a record that runs
        // past that bound is still read whole.
        while (reader.BaseStream.Position < position + GetDeclaredLength())
        {
            BlockItem record = new BlockItem();
            record.Read(reader);
            records.Add(record);
        }
        // An odd length such as 7 is followed by one padding byte, which is consumed here.
        if (GetDeclaredLength() % 2 != 0)
        {
            reader.ReadByte();
        }
    }

    protected override void WriteData(BinaryWriter writer)
    {
        long position = writer.BaseStream.Position;
        foreach (BlockItem item in records)
        {
            item.Write(writer);
        }
        // Padding follows the bytes actually written, not declaredLength, which this method
        // neither reads nor updates.
        if ((writer.BaseStream.Position - position) % 2 != 0L)
        {
            writer.Write((byte)0);
        }
    }
}
