/// <summary>
/// NamedStringRecord with a string-table name and code 1073742010, read from bytes or created
/// empty, that reports record type 123.
/// </summary>
internal sealed class BlobRecord : NamedStringRecord
{
    internal BlobRecord(byte[] data, int n)
        : base(data, n, StringTable.GetString2(-231434136), 1073742010)
    {
    }

    internal BlobRecord()
        : base(StringTable.GetString2(-231434136), 1073742010)
    {
    }

    protected override byte GetRecordType()
    {
        return 123;
    }
}
