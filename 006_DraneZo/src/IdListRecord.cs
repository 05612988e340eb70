/*
 * Reads and writes a record whose entries are 32-bit ids and whose children are IndexRecord2
 * items, through the DataBlock6 base's per-entry and per-child hooks. The constructor sets the
 * extra size to 4, and ReadChild uses that as the fixed width of each child.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class IdListRecord : DataBlock6
{
    internal IdListRecord(long offset) : base(offset)
    {
        this.SetExtraSize(4L);
    }
    internal List<long> GetIds()
    {
        return this.Entries;
    }
    internal List<BinaryRecord10> GetTags()
    {
        return this.Children;
    }
    protected override object ReadEntry(BinaryReader reader)
    {
        return BinaryHelper.ReadUInt32(reader);
    }
    protected override object ReadChild(BinaryReader reader)
    {
        long start = reader.BaseStream.Position;
        IndexRecord2 record = new IndexRecord2();
        record.ReadFrom(reader);
        // Moves to the end of the slot so the next child starts exactly GetExtraSize() bytes (4
        // here) after this one, however much ReadFrom consumed.
        reader.BaseStream.Position = start + this.GetExtraSize();
        return record;
    }
    protected override void WriteEntry(BinaryWriter writer, object entry)
    {
        BinaryHelper.WriteInt32(writer, (long)entry);
    }
    protected override void WriteChild(BinaryWriter writer, object child)
    {
        ((IndexRecord2)child).WriteTo(writer);
    }
}
