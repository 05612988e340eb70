/// <summary>
/// Reads and writes a two-byte flag record. The first byte is skipped on read and written as zero.
/// The second byte packs a six-bit code in bits 0–5 and two flags in bits 6 and 7, so 0xC5 reads as
/// code 5 with both flags set.
/// </summary>
internal sealed class RecordFlags : RecordBase
{
    private byte code;

    private bool firstFlag;

    private bool secondFlag;

    protected override void ReadFlags(System.IO.BinaryReader reader)
    {
        reader.ReadByte();
        var value = reader.ReadByte();
        code = (byte)(value & 0x3F);
        firstFlag = ((value >> 6) & 1) == 1;
        secondFlag = ((value >> 7) & 1) == 1;
    }

    protected override void WriteFlags(System.IO.BinaryWriter writer)
    {
        writer.Write((byte)0);
        writer.Write((byte)(code | (firstFlag ? 64 : 0) | (secondFlag ? 128 : 0)));
    }
}
