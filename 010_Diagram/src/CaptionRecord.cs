/// <summary>
/// Labeled record with a string-table label and number 16579, built either from a byte array or
/// with no data.
/// </summary>
internal sealed class CaptionRecord : LabeledRecord {
    public CaptionRecord(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231448408), 16579) {
    }

    public CaptionRecord() : base(StringTable.GetString2(-231448408), 16579) {
    }
}
