/// <summary>
/// Reads and writes a container record whose header must match a fixed default filter. On write,
/// every child is serialized into a scratch memory stream so the total byte length can be measured.
/// Each child and its chain of nested extensions are counted, and both the length and the count go
/// into the built header.
/// </summary>
internal sealed class BinaryFormatHandler : ContainerRecord {
    public static RecordFilter CreateDefaultHeader() {
        RecordFilter filter = new RecordFilter();
        filter.SetSecondShort(15);
        filter.SetInt(61441);
        return filter;
    }
    protected override void ReadFields(System.IO.BinaryReader reader) {
        RecordFilter expected = CreateDefaultHeader();
        // Reading checks only the header against a fresh default filter and rejects anything else
        // with a FormatException; no further fields are read here.
        if (!RecordFilter.Matches(expected, reader)) {
            throw new System.FormatException(StringDecoder2.GetString(1579469582));
        }
    }
    /// <summary>
    /// Adds one for the block itself, then follows the extension of a KeyedPacket child
    /// recursively. For example, a block whose packet has an extension, and whose extension's child
    /// is not a KeyedPacket, adds 2.
    /// </summary>
    private void CountNested(ref short count, BlockReader block) {
        count = (short)(count + 1);
        KeyedPacket packet = block.GetChild() as KeyedPacket;
        if (packet == null) {
            return;
        }
        if (packet.Extension() != null) {
            CountNested(ref count, packet.Extension());
        }
    }
    protected override PackedHeader3 CreateHeader() {
        PackedHeader3 header = CreateDefaultHeader().Build();
        System.IO.BinaryWriter writer = new System.IO.BinaryWriter(new System.IO.MemoryStream());
        short count = 0;
        // Counting and writing share one pass, so the count and the measured length always
        // describe the same children.
        foreach (BlockReader child in GetChildren()) {
            CountNested(ref count, child);
            child.WriteTo(writer);
        }
        // The stream length is the total bytes written by all children, taken before the writer is
        // closed.
        header.SetExtra(writer.BaseStream.Length);
        header.SetMid(count);
        writer.Close();
        return header;
    }
    protected override BinaryRecord10 CreateChild() {
        return new BlockReader();
    }
}
