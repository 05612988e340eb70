/// <summary>
/// A named string record, read from bytes at an offset or created empty, with a fixed name key and
/// number; its record type is 123.
/// </summary>
internal sealed class ByteRecord2 : NamedStringRecord
{
    public ByteRecord2(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231464987), 1073742014)
    {
    }

    public ByteRecord2() : base(StringTable.GetString2(-231464987), 1073742014)
    {
    }

    protected override byte GetRecordType()
    {
        return 123;
    }
}
