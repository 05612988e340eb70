/// <summary>
/// Reads and writes a record whose content is one child record, chosen from a tag in the stream's
/// next header.
/// </summary>
internal abstract class ChildContainer2 : BinaryRecord10 {
    private BinaryRecord10 child;
    protected abstract void ApplyTag(int tag);
    internal BinaryRecord10 GetChild() {
        return child;
    }
    internal void SetChild(BinaryRecord10 value) {
        child = value;
    }
    protected override void ReadContent(System.IO.BinaryReader reader) {
        // ApplyTag must set the child from the peeked tag, because the child is read right after
        // and GetChild would otherwise be null.
        ApplyTag(PeekTag(reader));
        GetChild().ReadFrom(reader);
    }
    protected override void WriteContent(System.IO.BinaryWriter writer) {
        if (GetChild() != null) {
            GetChild().WriteTo(writer);
        }
    }
    private static int PeekTag(System.IO.BinaryReader reader) {
        PackedHeader3 header = new PackedHeader3();
        header.ReadFrom(reader);
        // Rewinds over the 8-byte header so the child reads it again itself; this needs a seekable
        // stream.
        reader.BaseStream.Position -= 8L;
        return header.GetHigh();
    }
}
