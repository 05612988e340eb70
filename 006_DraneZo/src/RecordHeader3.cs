using System.IO;

internal sealed class RecordHeader3 : BinaryRecord10
{
    private uint recordLength;

    private short recordType;

    protected override void ReadContent(BinaryReader reader)
    {
        // The length is read as 4 bytes before the 2-byte type; WriteContent keeps the same order
        // so a written header reads back unchanged.
        recordLength = reader.ReadUInt32();
        recordType = reader.ReadInt16();
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(recordLength);
        writer.Write(recordType);
    }
}
