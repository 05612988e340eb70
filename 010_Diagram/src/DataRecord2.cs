/// <summary>
/// A named string record, read from bytes at an offset or created empty, with a fixed name key and
/// number.
/// </summary>
internal sealed class DataRecord2 : NamedStringRecord
{
    public DataRecord2(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231447388), 1073741980)
    {
    }

    public DataRecord2() : base(StringTable.GetString2(-231447388), 1073741980)
    {
    }
}
