/// <summary>
/// A named string record with a fixed name and code, read from bytes or created empty.
/// </summary>
internal sealed class BinaryBlockRecord : NamedStringRecord {
    public BinaryBlockRecord(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231418449), 1073742064) {
    }
    public BinaryBlockRecord() : base(StringTable.GetString2(-231418449), 1073742064) {
    }
}
