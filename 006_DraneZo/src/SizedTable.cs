/*
 * A binary table whose entries are 32-bit offsets and whose children are DualPartRecord items.
 * Each child occupies a fixed slot equal to the extra size, set to 8 at construction.
 */
using System.IO;
internal sealed class SizedTable : DataBlock6 {
    internal SizedTable(long offset) : base(offset) {
        SetExtraSize(8L);
    }
    internal int GetByteSize() {
        // Byte size is 4 per offset plus 8 per child. For example, 3 offsets and 2 children give
        // 28.
        return GetOffsets().Count * 4 + GetEntries().Count * 8;
    }
    internal System.Collections.Generic.List<long> GetOffsets() {
        return Entries;
    }
    internal System.Collections.Generic.List<BinaryRecord10> GetEntries() {
        return Children;
    }
    protected override object ReadEntry(BinaryReader reader) {
        return BinaryHelper.ReadUInt32(reader);
    }
    protected override object ReadChild(BinaryReader reader) {
        long position = reader.BaseStream.Position;
        DualPartRecord record = new DualPartRecord();
        record.ReadFrom(reader);
        // Moves the stream to exactly the extra size past the child's start, however many bytes
        // ReadFrom consumed.
        reader.BaseStream.Position = position + GetExtraSize();
        return record;
    }
    protected override void WriteEntry(BinaryWriter a, object b) {
        // The boxed value is unboxed as long, so entries must be stored as longs.
        BinaryHelper.WriteInt32(a, (long)b);
    }
    protected override void WriteChild(BinaryWriter a, object b) {
        ((DualPartRecord)b).WriteTo(a);
    }
}
