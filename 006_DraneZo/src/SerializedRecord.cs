/*
 * A binary block whose entries are read as unsigned 32-bit values and written as 32-bit values.
 * Its children are TableRecord3 tables. The extra size is set to 4 at construction, and ReadChild
 * uses it to place the stream after each child.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class SerializedRecord : DataBlock6
{
    internal SerializedRecord(long id)
        : base(id)
    {
        SetExtraSize(4L);
    }

    internal List<long> GetLongItems()
    {
        return Entries;
    }

    internal List<BinaryRecord10> GetItems()
    {
        return Children;
    }

    protected override object ReadEntry(BinaryReader reader)
    {
        return BinaryHelper.ReadUInt32(reader);
    }

    protected override object ReadChild(BinaryReader reader)
    {
        long ofs = reader.BaseStream.Position;
        var objectTable = new TableRecord3();
        objectTable.ReadFrom(reader);
        // The stream is moved to the child's start plus the extra size, whatever the table
        // actually read. For example, a start of 100 gives 104.
        reader.BaseStream.Position = ofs + GetExtraSize();
        return objectTable;
    }

    protected override void WriteEntry(BinaryWriter writer, object val)
    {
        BinaryHelper.WriteInt32(writer, (long)val);
    }

    protected override void WriteChild(BinaryWriter writer, object val)
    {
        var objectTable = (TableRecord3)val;
        objectTable.WriteTo(writer);
    }
}
