/// <summary>
/// Record bound to a fixed name and type code, built either parsed from bytes or empty.
/// </summary>
internal sealed class DefaultRowRecord : NamedStringRecord {
    public DefaultRowRecord(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231421337), 1073742035) {
    }

    public DefaultRowRecord() : base(StringTable.GetString2(-231421337), 1073742035) {
    }
}
