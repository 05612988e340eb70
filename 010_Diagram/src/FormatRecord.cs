/// <summary>
/// One-byte record: SerializeBytes writes tag 228 at byte 0, and FormatText fills a string-table
/// format with the caller's arguments.
/// </summary>
internal sealed class FormatRecord : RecordBase {
    public FormatRecord() : base(1, 1) {
    }

    public override string FormatText(params string[] args) {
        return string.Format(StringTable.GetString2(-231421716), args);
    }

    public override byte[] SerializeBytes() {
        byte[] array = new byte[this.GetLength()];
        array[0] = 228;
        return array;
    }
}
