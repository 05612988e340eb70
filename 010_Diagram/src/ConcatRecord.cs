/// <summary>
/// Record that joins all given parts into one string and inserts it, with a second table string,
/// into a table format pattern.
/// </summary>
internal sealed class ConcatRecord : RecordBase {
    /// <summary>
    /// The first base argument is the byte at offset + 1, widened to int; the parameterless
    /// constructor passes 0 instead.
    /// </summary>
    public ConcatRecord(byte[] data, int offset) : base((int)data[offset + 1], 2) {
    }

    public ConcatRecord() : base(0, 2) {
    }

    public override string FormatText(params string[] parts) {
        string text = string.Empty;
        // Parts are appended with no separator, so an empty parts array leaves text as the empty
        // string.
        for (int i = 0; i < parts.Length; i++) {
            text += parts[i];
        }
        string result = string.Format(StringTable.GetString2(-231419979), StringTable.GetString2(-231453884), text);
        return result;
    }
}
