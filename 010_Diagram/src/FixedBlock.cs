/// <summary>
/// Labeled record fixed to one StringTable label and the code 16600. It is built from bytes at an
/// offset, or empty.
/// </summary>
sealed class FixedBlock : LabeledRecord
{
    public FixedBlock(byte[] data, int offset)
        : base(data, offset, StringTable.GetString2(-231448513), 16600U)
    {
    }

    public FixedBlock()
        : base(StringTable.GetString2(-231448513), 16600U)
    {
    }
}
