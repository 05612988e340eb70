/// <summary>
/// Holds one twelve-byte directory entry: a 16-bit tag, a 16-bit type and two 32-bit values. Tags
/// 257, 273, 278 and 279 are the TIFF numbers for the four kinds mapped in GetKind, and all other
/// tags map to Unknown. Every field stays -1 until one of the two read methods is called.
/// </summary>
internal sealed class RecordHeader2 {
    private int tag = -1;
    private int fieldType = -1;
    private int count = -1;
    private int valueOffset = -1;
    public RecordHeader2() {
    }
    internal void ReadFromReader(System.IO.BinaryReader reader) {
        // The fields are read in the order tag, type, first 32-bit value, second 32-bit value.
        // BinaryReader reads them little-endian.
        tag = reader.ReadInt16();
        fieldType = reader.ReadInt16();
        count = reader.ReadInt32();
        valueOffset = reader.ReadInt32();
    }
    internal void ReadFromSource(BinaryReader2 reader) {
        tag = reader.ReadInt16();
        fieldType = reader.ReadInt16();
        count = reader.ReadInt32();
        valueOffset = reader.ReadInt32();
    }
    internal int GetLength() {
        // Returns the second 32-bit value read.
        return valueOffset;
    }
    internal int GetOffset() {
        // Returns the first 32-bit value read.
        return count;
    }
    internal TagKind GetKind() {
        switch (tag) {
        case 257:
            return TagKind.ImageLength;
        case 273:
            return TagKind.StripOffsets;
        case 278:
            return TagKind.RowsPerStrip;
        case 279:
            return TagKind.StripByteCounts;
        default:
            return TagKind.Unknown;
        }
    }
    internal FieldFormat GetFormat() {
        // Only 1 to 5 is accepted, and the number is cast straight to FieldFormat. Before any
        // read, fieldType is -1, so this throws.
        if (fieldType < 1 || fieldType > 5) {
            throw new System.ArgumentException(string.Empty);
        }
        return (FieldFormat)fieldType;
    }
}
