/*
 * Serializes a record whose payload is a 16-bit count, optionally followed by a FormatState block.
 * The block is read or written only when the count is nonzero, so ReadContent and WriteContent
 * stay symmetric. Reading a nonzero count also clears the enabled flag.
 */
using System.IO;

internal sealed class BinaryRecord7 : BinaryRecord10 {
    private short count;

    private FormatState buffer = new FormatState();

    private bool enabled = true;

    public bool GetEnabled() {
        return enabled;
    }

    public void SetEnabled(bool enabled) {
        this.enabled = enabled;
    }

    internal short GetCount() {
        return count;
    }

    internal void SetCount(short count) {
        this.count = count;
    }

    internal FormatState GetBuffer() {
        return buffer;
    }

    internal void SetBuffer(FormatState buffer) {
        this.buffer = buffer;
    }

    protected sealed override void ReadContent(BinaryReader reader) {
        SetCount(reader.ReadInt16());

        // A zero count means no FormatState bytes follow, so the buffer and the enabled flag keep
        // their current values.
        bool isEmpty = GetCount() == 0;
        if (isEmpty)
            return;

        SetEnabled(false);

        GetBuffer().ReadFrom(reader);
    }

    protected sealed override void WriteContent(BinaryWriter writer) {
        writer.Write(GetCount());

        bool isEmpty = GetCount() == 0;
        if (isEmpty)
            return;

        GetBuffer().WriteTo(writer);
    }

    public BinaryRecord7() {
    }
}
