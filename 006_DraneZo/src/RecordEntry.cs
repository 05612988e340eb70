/*
 * Reads and writes a record made of a 16-bit length followed by a list block. The block is given
 * the length before it reads, and the stored length is written back unchanged.
 */
using System.IO;

internal sealed class RecordEntry : BinaryRecord10
{
    private ushort length;
    private RecordListBlock block = new();

    public RecordEntry()
    {
    }

    public RecordListBlock GetPayload() => block;

    public void SetPayload(RecordListBlock value) => block = value;

    protected override void ReadContent(BinaryReader reader)
    {
        length = reader.ReadUInt16();
        block.SetLength(length);
        block.ReadFrom(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(length);
        block.WriteTo(writer);
    }
}
