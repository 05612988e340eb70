using System.Collections.Generic;
using System.IO;

internal sealed class IndexedRecord : DataBlock6
{
    public IndexedRecord(long size) : base(size)
    {
        // Each child takes 12 bytes in the record layout.
        SetExtraSize(12L);
    }

    public List<long> GetLongList()
    {
        return Entries;
    }

    public List<BinaryRecord10> GetRecordList()
    {
        return Children;
    }

    protected override object ReadEntry(BinaryReader reader)
    {
        return BinaryHelper.ReadUInt32(reader);
    }

    protected override object ReadChild(BinaryReader reader)
    {
        long start = reader.BaseStream.Position;
        SerializedRecord2 record = new SerializedRecord2();
        record.ReadFrom(reader);
        // Skips to the fixed 12-byte slot end, whatever the record actually read.
        reader.BaseStream.Position = start + GetExtraSize();
        return record;
    }

    protected override void WriteEntry(BinaryWriter writer, object value)
    {
        BinaryHelper.WriteInt32(writer, (long)value);
    }

    protected override void WriteChild(BinaryWriter writer, object value)
    {
        long start = writer.BaseStream.Position;
        ((SerializedRecord2)value).WriteTo(writer);
        long written = writer.BaseStream.Position - start;
        // Writes that come out short are padded with zero bytes equal in number to those already
        // written.
        if (written < 8L)
        {
            writer.Write(new byte[written]);
        }
    }
}
