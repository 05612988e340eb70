/// <summary>
/// Collects byte items into one memory buffer and records each item's end offset, counting from 1.
/// BuildIndex then hands the bytes, the item count, the offsets and the kind byte to a
/// SegmentBuffer. The stream is closed at that point, so later appends throw.
/// </summary>
internal sealed class CffIndexBuilder {
    private System.IO.MemoryStream data;
    private byte kind;
    private Aspose.Font.Cff.CffFont font;
    private System.Collections.Generic.List<int> offsets = new System.Collections.Generic.List<int>();
    private int currentOffset = 1;
    public CffIndexBuilder(Aspose.Font.Cff.CffFont font, byte kind) {
        data = new System.IO.MemoryStream();
        this.kind = kind;
        this.font = font;
    }
    public void AppendBytes(byte[] bytes) {
        // The first append also records the starting offset 1, so after any append the list holds
        // one more entry than there are items.
        if (offsets.Count == 0) {
            offsets.Add(1);
        }
        data.Write(bytes, 0, bytes.Length);
        currentOffset += bytes.Length;
        offsets.Add(currentOffset);
    }
    public SegmentBuffer BuildIndex() {
        SegmentBuffer index = new SegmentBuffer(font);
        data.Close();
        index.SetData(data.ToArray());
        // For items of 3 and 2 bytes the offsets are [1, 4, 6] and the count is 2.
        index.SetSegmentCount(offsets.Count - 1);
        index.SetBoundaries(offsets.ToArray());
        index.SetKind(kind);
        return index;
    }
}
