/*
 * Reads and writes a header word: bits 0 to 13 hold packedValue, bit 14 isCompressed and bit 15
 * isEncrypted. nextBlock is stored alongside but is neither read nor written here. A read header
 * of 0xC005 gives a value of 5 with both flags set.
 */
using System.IO;

internal sealed partial class PackedHeader : RecordBase
{
    private int packedValue;
    private RecordBase nextBlock;
    private bool isCompressed, isEncrypted;

    public int GetPackedValue() => packedValue;
    public void SetPackedValue(int value) => packedValue = value;
    public bool GetIsCompressed() => isCompressed;
    public void SetIsCompressed(bool value) => isCompressed = value;
    public bool GetIsEncrypted() => isEncrypted;
    public void SetIsEncrypted(bool value) => isEncrypted = value;

    /// <summary>
    /// The mask is 0xFFFF, but values that come from reading never go above 0x3FFF.
    /// </summary>
    public snb GetKind() => (snb)(GetPackedValue() & 0xFFFF);

    public RecordBase GetNextBlock() => nextBlock;
    public void SetNextBlock(RecordBase value) => nextBlock = value;

    protected override void __n80273c2123a646bd35a8e8c3(BinaryReader reader)
    {
        int header = BinaryHelper.dust(reader);
        SetPackedValue(header & 0x3FFF);
        SetIsCompressed(((header >> 14) & 1) == 1);
        SetIsEncrypted(((header >> 15) & 1) == 1);
    }

    protected override void __nb6cd37db037761226be0a205(BinaryWriter writer)
    {
        // A value of 5 with only the compressed flag writes 5 | 0x4000 = 0x4005. A value above
        // 0x3FFF would spill into the flag bits.
        int header = GetPackedValue() | (GetIsCompressed() ? 0x4000 : 0) | (GetIsEncrypted() ? 0x8000 : 0);
        BinaryHelper.dusw(writer, header);
    }
}
