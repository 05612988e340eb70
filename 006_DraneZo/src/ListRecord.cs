/*
 * Fills a DataBlock6 through its read and write hooks: entries are read with
 * BinaryHelper.ReadUInt32 and written with WriteInt32, and children are HeaderRecord objects.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Binary block holding a list of numeric entries and header records.
/// </summary>
internal sealed class ListRecord : DataBlock6
{
    internal ListRecord(long size) : base(size)
    {
        SetExtraSize(2L);
    }

    internal List<long> GetLongs()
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
        HeaderRecord record = new HeaderRecord();
        record.ReadFrom(reader);
        return record;
    }

    protected override void WriteEntry(BinaryWriter writer, object value)
    {
        // The value is unboxed as long, so each entry passed here must be a boxed long; any other
        // numeric type throws InvalidCastException.
        BinaryHelper.WriteInt32(writer, (long)value);
    }

    protected override void WriteChild(BinaryWriter writer, object value)
    {
        HeaderRecord record = (HeaderRecord)value;
        record.__nc8fb41e595cffe61f801d7f9(writer);
    }
}
