/*
 * Reads and writes a record body as an unsigned 16-bit type code followed by a RecordHeader3, in
 * the same order both ways, so a written record reads back field for field.
 */
using System.IO;

internal sealed class PayloadRecord : BinaryRecord10
{
    private ushort recordType;

    private RecordHeader3 header = new RecordHeader3();

    public PayloadRecord()
    {
    }

    protected override void ReadContent(BinaryReader reader)
    {
        recordType = reader.ReadUInt16();
        header.ReadFrom(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(recordType);
        header.WriteTo(writer);
    }
}
