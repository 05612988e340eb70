/// <summary>
/// Reads and writes a fixed header made of a timestamp, flags, a bit field for hidden and locked,
/// and a length, in that order. WriteContent2 separately copies an attached stream to the output
/// and stores its starting position in the timestamp field.
/// </summary>
internal sealed class MediaRecord : BinaryRecord10 {
    private long timestamp;
    private short flags;
    private bool hidden;
    private bool locked;
    private long length;
    internal System.IO.Stream ContentStream;
    internal long GetTimestamp() {
        return this.timestamp;
    }
    internal void SetTimestamp(long value) { this.timestamp = value; }
    internal short GetFlags() {
        return this.flags;
    }
    internal void SetFlags(short value) { this.flags = value; }
    internal bool IsHidden() {
        return this.hidden;
    }
    internal void SetHidden(bool value) { this.hidden = value; }
    internal bool IsLocked() {
        return this.locked;
    }
    internal void SetLocked(bool value) { this.locked = value; }
    internal long GetLength() {
        return this.length;
    }
    internal void SetLength(long value) { this.length = value; }
    protected override void ReadContent(System.IO.BinaryReader reader) {
        this.SetTimestamp(BinaryHelper.ReadUInt32(reader));
        this.SetFlags(reader.ReadInt16());
        // Bit 0 is hidden and bit 1 is locked; any other bits are dropped, so WriteContent writes
        // them back as zero.
        short num = reader.ReadInt16();
        this.SetHidden((num & 1) == 1);
        this.SetLocked((num & 2) == 2);
        this.SetLength(BinaryHelper.ReadUInt32(reader));
    }
    protected override void WriteContent(System.IO.BinaryWriter writer) {
        BinaryHelper.WriteInt32(writer, this.GetTimestamp());
        BinaryHelper.WriteInt16(writer, this.GetFlags());
        // Hidden and locked together give 1 | 2 = 3.
        short value = (short)((this.IsHidden() ? 1 : 0) | (this.IsLocked() ? 2 : 0));
        writer.Write(value);
        BinaryHelper.WriteInt32(writer, this.GetLength());
    }
    internal void WriteContent2(System.IO.BinaryWriter writer) {
        if (this.ContentStream != null) {
            // The position before copying is kept as the timestamp; the header carries this value
            // only if WriteContent2 runs before WriteContent.
            this.SetTimestamp(writer.BaseStream.Position);
            UtilityHelpers.CopyStream(this.ContentStream, writer.BaseStream);
        }
    }
}
