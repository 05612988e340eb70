/// <summary>
/// LabeledRecord with a fixed StringTable label and code 16592, built either from bytes at an
/// offset or empty.
/// </summary>
internal sealed class BlockHeader : LabeledRecord
{
    public BlockHeader(byte[] data, int offset)
        : base(data, offset, StringTable.GetString2(-231448160), 16592)
    {
    }

    public BlockHeader()
        : base(StringTable.GetString2(-231448160), 16592)
    {
    }
}
