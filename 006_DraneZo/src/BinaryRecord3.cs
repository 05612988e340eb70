/// <summary>
/// Reads a 16-bit size, hands that size to the payload and only then lets the payload read itself,
/// so the payload knows its extent before it parses. Writing emits the stored size followed by the
/// payload. After SetPayload the stored size is still the one from the last read.
/// </summary>
internal sealed class BinaryRecord3 : BinaryRecord10
{
    private ushort dataSize;

    private RecordBlock3 payload = new RecordBlock3();

    public BinaryRecord3()
    {
    }

    public RecordBlock3 GetPayload()
    {
        return payload;
    }

    public void SetPayload(RecordBlock3 value)
    {
        payload = value;
    }

    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        dataSize = reader.ReadUInt16();
        payload.SetDataSize(dataSize);
        payload.ReadFrom(reader);
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        writer.Write(dataSize);
        payload.WriteTo(writer);
    }
}
