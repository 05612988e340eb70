/*
 * Reads and writes a record that holds a list of 64-bit values and a list of ixt records, with the
 * lvf base calling these overrides. The constructor passes 4 to dfmb before any reading.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class SerializedListRecord : lvf
{
    internal SerializedListRecord(long offset) : base(offset)
    {
        dfmb(4L);
    }

    internal List<long> GetLongs()
    {
        return dflw;
    }

    internal List<RecordBase> GetRecords()
    {
        return dfly;
    }

    protected override object ReadValue(BinaryReader reader)
    {
        return BinaryHelper.duss(reader);
    }

    protected override object ReadRecord(BinaryReader reader)
    {
        long position = reader.BaseStream.Position;
        ixt record = new ixt();
        record.__n2e989c95ad6d181aa354ae13(reader);
        // The stream is set to the record's start plus dfma(), so each record advances it by
        // exactly that amount whatever ixt itself consumed.
        reader.BaseStream.Position = position + dfma();
        return record;
    }

    protected override void __n7398ab1dcdf9d647ecad64e0(BinaryWriter writer, object value)
    {
        // Values are unboxed with a direct cast to long, so every entry written through here must
        // be a boxed long.
        BinaryHelper.dusv(writer, (long)value);
    }

    protected override void WriteRecord(BinaryWriter writer, object value)
    {
        ixt record = (ixt)value;
        record.__nb1df53e9ec9c7f113e06fdf1(writer);
    }
}
