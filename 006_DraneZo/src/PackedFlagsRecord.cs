/*
 * Reads and writes a one-byte flags record, keeping only the low five bits when reading.
 */
using System.IO;

internal sealed class PackedFlagsRecord : BinaryRecord10
{
    private byte flags;

    public byte GetFlags()
    {
        return flags;
    }

    public void SetFlags(byte value)
    {
        flags = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        var value = reader.ReadByte();
        // Masking with 31 keeps bits 0 to 4, so a stored 0xE5 reads back as 5; SetFlags does not
        // mask, and the whole byte is written.
        flags = (byte)(value & 31);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(flags);
    }
}
