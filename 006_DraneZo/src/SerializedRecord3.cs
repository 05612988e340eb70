/*
 * Reads and writes a record body as a 16-bit tag followed by the persistent state, so both methods
 * must keep that field order.
 */
using System.IO;

internal sealed class SerializedRecord3 : BinaryRecord10
{
    private ushort tag = 0;
    private PersistentState state = new PersistentState();

    protected override void ReadContent(BinaryReader reader)
    {
        tag = reader.ReadUInt16();
        this.state.ReadFrom(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(this.tag);
        this.state.__nc8fb41e595cffe61f801d7f9(writer);
    }
}
