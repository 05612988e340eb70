/*
 * Reads and writes one binary record made of a 16-bit size followed by a payload list. The size is
 * handed to the payload before the payload reads itself, and writing emits the same two parts in
 * the same order.
 */
using System.IO;
using System.Xml.Serialization;

internal sealed class BinaryRecord3 : RecordBase
{
    private ushort recordSize;

    private AlignedRecordList payload = new AlignedRecordList();

    public AlignedRecordList GetPayload()
    {
        return this.payload;
    }

    public void SetPayload(AlignedRecordList value)
    {
        this.payload = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        this.recordSize = reader.ReadUInt16();
        this.payload.SetRecordSize(this.recordSize);
        this.payload.__ncc97784028a2a2ffc65b1930(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        // The size written is the one stored by the last ReadContent; SetPayload does not change
        // it.
        writer.Write(this.recordSize);
        this.payload.__ne615c8d6406eccdde53b4a9c(writer);
    }
}
