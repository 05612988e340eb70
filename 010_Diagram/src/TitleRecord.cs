/// <summary>
/// Labeled record with a string-table label and number 16533, built either from a byte array or
/// with no data.
/// </summary>
internal sealed class TitleRecord : LabeledRecord {
    public TitleRecord(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231465047), 16533) {
    }

    public TitleRecord() : base(StringTable.GetString2(-231465047), 16533) {
    }
}
