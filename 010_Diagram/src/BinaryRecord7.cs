/// <summary>
/// Named string record with the fixed code 0x4000002d, parsed from bytes at an offset or built
/// empty.
/// </summary>
internal sealed class BinaryRecord7 : NamedStringRecord
{
    public BinaryRecord7(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231465139), 0x4000002d)
    {
    }
    public BinaryRecord7() : base(StringTable.GetString2(-231465139), 0x4000002d)
    {
    }
}
