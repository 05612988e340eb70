/*
 * Converts between an array of values (betq) and a byte stream in which each value takes 11 bits.
 * Every group of eight values fills 11 bytes (88 bits), and value k of a group starts at bit 11k,
 * low bits first. Pack maps each value through bets with betr.bprf() before placing it, while
 * Unpack stores the raw fields back into betq. The value count comes from betr.bpri(): full groups
 * of eight come first, then a tail of 2 or 4 values. The three transform methods build four
 * scratch packers on the same context and delegate to base routines.
 */
using System;
using Aspose.Cells.Utility;

internal class ElevenBitPacker : BitPackerBase
{
    internal ElevenBitPacker(BitPackerContext context)
        : base(context)
    {
    }

    /// <summary>
    /// The caller sizes the buffer: 11 bytes per full group, plus 3 bytes for a remainder of 2
    /// values (22 bits) or 6 bytes for a remainder of 4 (44 bits).
    /// </summary>
    public override byte[] Pack(int size)
    {
        byte[] result = new byte[size];
        short[] values = new short[8];
        int i = 0;
        int j;
        // For example, bpri() = 10 gives one full group (i ends at 1), then a remainder of 2.
        for (; i < betr.bpri() / 8; i++)
        {
            for (j = 0; j < 8; j++)
            {
                // Each entry is masked to 16 bits and passed to bets with bprf before packing.
                values[j] = (short)BitPackerBase.bets(betq[8 * i + j] & 0xFFFFu, (uint)betr.bprf());
            }

            // Value 0 fills byte 0 and the low 3 bits of byte 1. Value 1 starts at bit 3 of byte 1
            // and ends in byte 2. Value 2 starts at bit 22, which is bit 6 of byte 2, and spans
            // bytes 3 and 4.
            result[11 * i] = (byte)values[0];
            result[11 * i + 1] = (byte)((values[0] >> 8) | ((values[1] & 0x1F) << 3));
            result[11 * i + 2] = (byte)((values[1] >> 5) | ((values[2] & 3) << 6));
            result[11 * i + 3] = (byte)(values[2] >> 2);
            result[11 * i + 4] = (byte)((values[2] >> 10) | ((values[3] & 0x7F) << 1));
            result[11 * i + 5] = (byte)((values[3] >> 7) | ((values[4] & 0xF) << 4));
            result[11 * i + 6] = (byte)((values[4] >> 4) | ((values[5] & 1) << 7));
            result[11 * i + 7] = (byte)(values[5] >> 1);
            result[11 * i + 8] = (byte)((values[5] >> 9) | ((values[6] & 0x3F) << 2));
            result[11 * i + 9] = (byte)((values[6] >> 6) | ((values[7] & 7) << 5));
            result[11 * i + 10] = (byte)(values[7] >> 3);
        }

        // Here i equals the number of full groups, and j ends at the remainder count.
        for (j = 0; j < betr.bpri() - 8 * i; j++)
        {
            values[j] = (short)BitPackerBase.bets(betq[8 * i + j] & 0xFFFFu, (uint)betr.bprf());
        }

        // The values array is reused from the last full group, so the unused slots must be zeroed.
        // Without this, a remainder of 2 would OR values[2]'s stale low bits into byte 2.
        while (j < 8)
        {
            values[j] = 0;
            j++;
        }

        // Only remainders 2 and 4 write tail bytes; for other remainders the tail values are
        // computed but nothing is written.
        switch (betr.bpri() & 7)
        {
        case 2:
            result[11 * i] = (byte)values[0];
            result[11 * i + 1] = (byte)((values[0] >> 8) | ((values[1] & 0x1F) << 3));
            result[11 * i + 2] = (byte)((values[1] >> 5) | ((values[2] & 3) << 6));
            break;
        case 4:
            result[11 * i] = (byte)values[0];
            result[11 * i + 1] = (byte)((values[0] >> 8) | ((values[1] & 0x1F) << 3));
            result[11 * i + 2] = (byte)((values[1] >> 5) | ((values[2] & 3) << 6));
            result[11 * i + 3] = (byte)(values[2] >> 2);
            result[11 * i + 4] = (byte)((values[2] >> 10) | ((values[3] & 0x7F) << 1));
            result[11 * i + 5] = (byte)((values[3] >> 7) | ((values[4] & 0xF) << 4));
            break;
        }

        return result;
    }

    /// <summary>
    /// Reads the 11-bit fields back into betq using the same layout as Pack, without applying bets.
    /// </summary>
    public override void Unpack(byte[] data)
    {
        int length = betq.Length;
        int i = 0;
        for (; i < betr.bpri() / 8; i++)
        {
            // For example, bytes 0x34 and 0x05 give value 0 = 0x34 | (5 & 7) << 8 = 0x534 = 1332.
            betq[8 * i] = (ushort)(((data[11 * i] & 0xFF) & 0xFF) | ((ushort)((ushort)(data[11 * i + 1] & 0xFF) & 7u) << 8));
            betq[8 * i + 1] = (ushort)(((ushort)((ushort)(data[11 * i + 1] & 0xFF) & 0xF8u) >> 3) | ((ushort)((ushort)(data[11 * i + 2] & 0xFF) & 0x3Fu) << 5));
            betq[8 * i + 2] = (ushort)(((ushort)((ushort)(data[11 * i + 2] & 0xFF) & 0xC0u) >> 6) | ((ushort)((data[11 * i + 3] & 0xFF) & 0xFF) << 2) | ((ushort)((uint)(data[11 * i + 4] & 0xFF) & 1u) << 10));
            betq[8 * i + 3] = (ushort)(((ushort)((ushort)(data[11 * i + 4] & 0xFF) & 0xFEu) >> 1) | ((ushort)((ushort)(data[11 * i + 5] & 0xFF) & 0xFu) << 7));
            betq[8 * i + 4] = (ushort)(((ushort)((ushort)(data[11 * i + 5] & 0xFF) & 0xF0u) >> 4) | ((ushort)((ushort)(data[11 * i + 6] & 0xFF) & 0x7Fu) << 4));
            betq[8 * i + 5] = (ushort)(((ushort)((ushort)(data[11 * i + 6] & 0xFF) & 0x80u) >> 7) | ((ushort)((data[11 * i + 7] & 0xFF) & 0xFF) << 1) | ((ushort)((uint)(data[11 * i + 8] & 0xFF) & 3u) << 9));
            betq[8 * i + 6] = (ushort)(((ushort)((ushort)(data[11 * i + 8] & 0xFF) & 0xFCu) >> 2) | ((ushort)((ushort)(data[11 * i + 9] & 0xFF) & 0x1Fu) << 6));
            betq[8 * i + 7] = (ushort)(((ushort)((ushort)(data[11 * i + 9] & 0xFF) & 0xE0u) >> 5) | ((ushort)((data[11 * i + 10] & 0xFF) & 0xFF) << 3));
        }

        // The tail mirrors Pack: 2 values come from bytes 0 to 2, and 4 values come from bytes 0
        // to 5.
        switch (betr.bpri() & 7)
        {
        case 2:
            betq[8 * i] = (ushort)(((data[11 * i] & 0xFF) & 0xFF) | ((ushort)((ushort)(data[11 * i + 1] & 0xFF) & 7u) << 8));
            betq[8 * i + 1] = (ushort)(((ushort)((ushort)(data[11 * i + 1] & 0xFF) & 0xF8u) >> 3) | ((ushort)((ushort)(data[11 * i + 2] & 0xFF) & 0x3Fu) << 5));
            break;
        case 4:
            betq[8 * i] = (ushort)(((data[11 * i] & 0xFF) & 0xFF) | ((ushort)((ushort)(data[11 * i + 1] & 0xFF) & 7u) << 8));
            betq[8 * i + 1] = (ushort)(((ushort)((ushort)(data[11 * i + 1] & 0xFF) & 0xF8u) >> 3) | ((ushort)((ushort)(data[11 * i + 2] & 0xFF) & 0x3Fu) << 5));
            betq[8 * i + 2] = (ushort)(((ushort)((data[11 * i + 2] & 0xFF) & 0xC0u) >> 6) | ((ushort)((ushort)(data[11 * i + 3] & 0xFF) & 0xFFu) << 2) | ((ushort)((uint)(data[11 * i + 4] & 0xFF) & 1u) << 10));
            betq[8 * i + 3] = (ushort)(((ushort)((ushort)(data[11 * i + 4] & 0xFF) & 0xFEu) >> 1) | ((ushort)((ushort)(data[11 * i + 5] & 0xFF) & 0xFu) << 7));
            break;
        }

        // The last entry of betq is cleared after every unpack, whatever the value count.
        betq[length - 1] = 0;
    }

    /// <summary>
    /// Copies betq.Length entries, so other.betq must be at least as long as this one's, and betu
    /// then runs on the copied state.
    /// </summary>
    public override void CopyFrom(BitPackerBase other)
    {
        int length = betq.Length;
        Array.Copy(other.betq, 0, betq, 0, length);
        betu();
    }

    /// <summary>
    /// Forward, inverse and apply differ only in which base routine they call: bets, bett or betv.
    /// Each gets four fresh packers on the same betr context as working buffers.
    /// </summary>
    public override void ForwardTransform(BitPackerBase other)
    {
        ElevenBitPacker scratch1 = new ElevenBitPacker((SizedBlock)(object)betr);
        ElevenBitPacker scratch2 = new ElevenBitPacker((SizedBlock)(object)betr);
        ElevenBitPacker scratch3 = new ElevenBitPacker((SizedBlock)(object)betr);
        ElevenBitPacker scratch4 = new ElevenBitPacker((SizedBlock)(object)betr);
        bets(other, scratch1, scratch2, scratch3, scratch4);
    }

    public override void InverseTransform(BitPackerBase other)
    {
        ElevenBitPacker scratch1 = new ElevenBitPacker((SizedBlock)(object)betr);
        ElevenBitPacker scratch2 = new ElevenBitPacker((SizedBlock)(object)betr);
        ElevenBitPacker scratch3 = new ElevenBitPacker((SizedBlock)(object)betr);
        ElevenBitPacker scratch4 = new ElevenBitPacker((SizedBlock)(object)betr);
        bett(other, scratch1, scratch2, scratch3, scratch4);
    }

    public override void ApplyTransform(BitPackerBase other)
    {
        ElevenBitPacker scratch1 = new ElevenBitPacker((SizedBlock)(object)betr);
        ElevenBitPacker scratch2 = new ElevenBitPacker((SizedBlock)(object)betr);
        ElevenBitPacker scratch3 = new ElevenBitPacker((SizedBlock)(object)betr);
        ElevenBitPacker scratch4 = new ElevenBitPacker((SizedBlock)(object)betr);
        betv(other, scratch1, scratch2, scratch3, scratch4);
    }
}
