/// <summary>
/// A labeled record with a fixed label and code 16623, either parsed from bytes or created empty.
/// </summary>
internal sealed class ExtensionRecord : LabeledRecord {
    public ExtensionRecord(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231465939), 16623) {
    }

    public ExtensionRecord() : base(StringTable.GetString2(-231465939), 16623) {
    }
}
