/// <summary>
/// Reads and writes a fixed binary header of kind, revision, flags and length, in that order; both
/// methods must keep the same field order and widths for a written record to read back.
/// </summary>
internal sealed class SerializedRecord2 : BinaryRecord10 {
    private int revision;
    private int kind;
    private int flags;
    private long length;

    internal int Revision() {
        return revision;
    }

    internal void SetRevision(int value) {
        revision = value;
    }

    protected override void ReadContent(System.IO.BinaryReader reader) {
        kind = BinaryHelper.ReadUInt16(reader);
        SetRevision(reader.ReadInt32());
        flags = BinaryHelper.ReadUInt16(reader);
        length = BinaryHelper.ReadUInt32(reader);
    }

    protected override void WriteContent(System.IO.BinaryWriter writer) {
        BinaryHelper.WriteInt16(writer, kind);
        writer.Write(Revision());
        BinaryHelper.WriteInt16(writer, flags);
        BinaryHelper.WriteInt32(writer, length);
    }
}
