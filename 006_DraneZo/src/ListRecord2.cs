/*
 * Reads and writes a binary block whose entries are 32-bit ids and whose children are
 * PackedValueRecord items stored in fixed-size slots. The base class calls these overrides and
 * exposes the results through Entries and Children.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class ListRecord2 : DataBlock6
{
    internal ListRecord2(long offset) : base(offset)
    {
        SetExtraSize(4L);
    }

    internal List<long> GetIds()
    {
        return Entries;
    }

    internal List<BinaryRecord10> GetRecords()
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
        PackedValueRecord record = new PackedValueRecord();
        record.ReadFrom(reader);
        // Moves to the end of the 4-byte slot set in the constructor, however many bytes the
        // record actually consumed.
        reader.BaseStream.Position = start + GetExtraSize();
        return record;
    }

    protected override void WriteEntry(BinaryWriter writer, object value)
    {
        BinaryHelper.WriteInt32(writer, (long)value);
    }

    protected override void WriteChild(BinaryWriter writer, object value)
    {
        ((PackedValueRecord)value).WriteTo(writer);
    }
}
