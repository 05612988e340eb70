/*
 * A packet stored as a 16-bit length followed by a payload. Read gives the length to the payload
 * before the payload reads itself, and Write emits the stored length and then the payload.
 */
using System.IO;

internal sealed class PacketNode : PacketBase {
    private ushort length;
    private Payload payload = new Payload();

    public PacketNode()
    {
    }

    public Payload GetPayload()
    {
        return payload;
    }

    public void SetPayload(Payload value)
    {
        payload = value;
    }

    protected override void Read(BinaryReader reader)
    {
        length = reader.ReadUInt16();
        payload.SetLength(length);
        payload.Read(reader);
    }

    protected override void Write(BinaryWriter writer)
    {
        writer.Write(length);
        payload.Write(writer);
    }
}
