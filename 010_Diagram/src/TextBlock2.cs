/// <summary>
/// Forwards a fixed table string and 16586 to LabeledRecord, optionally with record bytes and an
/// offset.
/// </summary>
internal sealed class TextBlock2 : LabeledRecord {
    public TextBlock2(byte[] record, int offset)
        : base(record, offset, StringTable.GetString2(-231454609),
            16586) 
    {
    }

    public TextBlock2()
        : base(StringTable.GetString2(-231454609), 16586) { }
}
