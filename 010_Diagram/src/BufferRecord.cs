/// <summary>
/// Both constructors hand the base one fixed string-table name and integer; the first also passes a
/// byte array and an offset.
/// </summary>
internal sealed class BufferRecord : NamedStringRecord {
    public BufferRecord(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231448060), 1073741971) { }

    public BufferRecord() : base(StringTable.GetString2(-231448060), 1073741971) { }
}
