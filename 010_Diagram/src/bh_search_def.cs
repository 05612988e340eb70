/// <summary>
/// Base record that carries a label text and a number on top of RecordBase. FormatText joins its
/// arguments and wraps them with the label, and GetRecordFlags returns 129 unless overridden.
/// </summary>
internal class LabeledRecord : RecordBase {
    private int number;
    private string text = string.Empty;

    /// <summary>
    /// The base's first argument comes from the byte at offset + 1, so data must hold at least
    /// offset + 2 bytes.
    /// </summary>
    public LabeledRecord(byte[] data, int offset, string label, int recordNumber) : base((int)data[offset + 1], 4) {
        text = label;
        number = recordNumber;
    }

    public LabeledRecord(string label, int recordNumber) : base(0, 4) {
        text = label;
        number = recordNumber;
    }

    public LabeledRecord(int kind, string label, int recordNumber, bool flag) : base(kind, 4) {
        text = label;
        number = recordNumber;
    }

    public LabeledRecord(int size, string label, int recordNumber) : base(0, size) {
        text = label;
        number = recordNumber;
    }

    public override string FormatText(params string[] values) {
        string joined = string.Empty;
        int i;
        for (i = 0; i < values.Length; i++) {
            // Every value except the last gets the separator; with three values, the first two
            // carry it and the third gets an empty string.
            joined += string.Format(StringTable.GetString2(-231418400), values[i], i == values.Length - 1 ? string.Empty : StringTable.GetString2(-231421945));
        }
        string result = string.Format(StringTable.GetString2(-231419979), GetText(), joined);
        return result;
    }

    protected string GetText() {
        return text;
    }

    protected void SetText(string value) {
        text = value;
    }

    protected int GetNumber() {
        return number;
    }

    protected virtual byte GetRecordFlags() {
        return 129;
    }
}
