/*
 * Reads a table record made of a length, a count and that many packed 32-bit entries, and exposes
 * it as an indexed value of kind Table.
 */
using Aspose.Diagram;

namespace Aspose.Diagram {
internal sealed class RecordTable : IIndexedValue {
    PackedValue[] entries;

    int tableLength;

    internal RecordTable() {}

    internal void ReadEntries(BinaryStreamReader2 reader) {
        // A 16-bit value between the length and the count is read and discarded. A negative count
        // makes the array allocation throw OverflowException.
        tableLength = reader.ReadInt32();
        reader.ReadInt16();
        int count = reader.ReadInt16();
        entries = new PackedValue[count];
        for (int i = 0; i < count; i++) {
            entries[i] = new PackedValue(reader.ReadInt32());
        }
    }

    /// <summary>
    /// Returns the length read from the stream or set through SetLength, not the number of entries.
    /// </summary>
    public int Length() {
        return tableLength;
    }

    public void SetLength(int value) {
        tableLength = value;
    }

    RecordKind3 IIndexedValue.GetKind() {
        return RecordKind3.Table;
    }

    internal PackedValue[] GetEntries() {
        return entries;
    }
}
}
