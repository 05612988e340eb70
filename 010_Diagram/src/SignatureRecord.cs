/// <summary>
/// LabeledRecord preset to one string-table label and 16637, which can be read from bytes at an
/// offset. Its flags byte is always 123.
/// </summary>
internal sealed class SignatureRecord : LabeledRecord {
    public SignatureRecord(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231465544), 16637) {
    }

    public SignatureRecord() : base(StringTable.GetString2(-231465544), 16637) {
    }

    protected override byte GetRecordFlags() {
        return 123;
    }
}
