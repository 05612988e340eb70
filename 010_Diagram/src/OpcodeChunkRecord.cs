/*
 * Reads a chunk record from a fixed 19-byte layout and decides from its opcode and variant whether
 * it is visible.
 */
using System;

/// <summary>
/// Fixed-size 19-byte chunk record.
/// </summary>
internal class OpcodeChunkRecord : ChunkRecord2
{
    public OpcodeChunkRecord(byte[] data, int startingPosition)
        : base(data, startingPosition)
    {
    }

    public override int GetPriority() { return 19; }

    public override bool IsVisible()
    {
        // Any nonzero variant is visible whatever the opcode. Otherwise only the listed opcodes
        // are visible, compared by character code.
        if (GetVariant() != 0 || GetOpcode() == 'q' || GetOpcode() == 'p' || GetOpcode() == 'h'
            || GetOpcode() == 'H' || GetOpcode() == 'G')
        {
            return true;
        }

        if (GetOpcode() == 'k' || GetOpcode() == 'j' || GetOpcode() == 'm' || GetOpcode() == 'i' || GetOpcode() == 'f' || GetOpcode() == 'e'
            || GetOpcode() == 'd' || GetOpcode() == ',' || GetOpcode() == 'o' || GetOpcode() == 'u')
        {
            return true;
        }

        return false;
    }

    override protected void ReadFields(byte[] buf, int offset)
    {
        // Layout: four 32-bit fields at offsets 0, 4, 8 and 12, a 16-bit kind at 16, and a single
        // flags byte at 18, 19 bytes in all.
        SetOpcode(BinaryConverter.ReadInt32(buf, offset));
        SetStart(BinaryConverter.ReadInt32(buf, offset + 4));
        SetVariant(BinaryConverter.ReadInt32(buf, offset + 8));
        SetExtent(BinaryConverter.ReadInt32(buf, offset + 12));
        Kind(BinaryConverter.ReadInt16(buf, offset + 16));
        Flags((short)(buf[offset + 18]));
    }
}
