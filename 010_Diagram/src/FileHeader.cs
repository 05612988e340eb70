/// <summary>
/// Fixed record type that passes a string-table label and the code 0x40bd to LabeledRecord, either
/// parsed from entity data at an offset or newly created; its record flags are always 0x7b.
/// </summary>
internal sealed class FileHeader : LabeledRecord
{
    public FileHeader(byte[] entityData, int offset)
        : base(entityData, offset, StringTable.GetString2(-231419230), 0x40bd)
    {
    }

    public FileHeader()
        : base(StringTable.GetString2(-231419230), 0x40bd)
    {
    }


    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetRecordFlags()
    {
        return 0x7b;
    }
}
