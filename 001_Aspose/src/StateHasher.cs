/*
 * Computes a 32-byte digest with a sponge over five 64-bit state words. Input is gathered into
 * 8-byte blocks, each XORed into x0 and followed by a 12-round permutation. WriteByte and
 * WriteBytes share the same buffer and position, so calls to them can be mixed. ReadBytes pads the
 * tail, squeezes four words out of x0 and then calls Flush, which restores the fixed starting
 * state for the next hash.
 */
using System;

internal sealed class StateHasher : IByteStream
{
    private int position;
    private readonly byte[] buffer = new byte[8];
    /// <summary>
    /// These fixed starting values are the ones Flush restores.
    /// </summary>
    private ulong x0 = 17191252062196199485ul;
    private ulong x1 = 10066134719181819906ul;
    private ulong x2 = 13009371945472744034ul;
    private ulong x3 = 4834782570098516968ul;
    private ulong x4 = 3787428097924915520ul;

    public string ReadText()
    {
        return StringTable.xjd(-301819119);
    }

    public int Position()
    {
        return 32;
    }

    public int Length()
    {
        return 8;
    }

    public void WriteByte(byte input)
    {
        // position counts buffered bytes and stays between 0 and 7 between calls; the eighth byte
        // completes a block, which is absorbed at once.
        buffer[position] = input;
        if (++position == 8)
        {
            x0 ^= ByteConverter2.bujp(buffer, 0);
            Permute();
            position = 0;
        }
    }

    /// <summary>
    /// Tops up a partial buffer, absorbs whole 8-byte blocks straight from input, then buffers the
    /// tail. With 5 bytes buffered and length 20, 3 bytes complete the buffer, two blocks of 8 are
    /// absorbed from input and 1 byte is left, so position ends at 1.
    /// </summary>
    public void WriteBytes(byte[] input, int offset, int length)
    {
        ArgumentChecks.bmux(input, offset, length, StringTable.xjd(-301825750));
        if (length < 1)
        {
            return;
        }
        int available = 8 - position;
        // Input too short to complete the buffer is only copied; a length equal to available falls
        // through and completes the block.
        if (length < available)
        {
            Array.Copy(input, offset, buffer, position, length);
            position += length;
            return;
        }
        int processed = 0;
        if (position > 0)
        {
            Array.Copy(input, offset, buffer, position, available);
            processed += available;
            x0 ^= ByteConverter2.bujp(buffer, 0);
            Permute();
        }
        int remaining;
        while ((remaining = length - processed) >= 8)
        {
            x0 ^= ByteConverter2.bujp(input, offset + processed);
            Permute();
            processed += 8;
        }
        Array.Copy(input, offset + processed, buffer, 0, remaining);
        position = remaining;
    }

    /// <summary>
    /// Pads, then runs four rounds of permute-and-extract, each writing x0 as the next 8 bytes, for
    /// 32 bytes in all; Flush then resets the state so the same instance can start a new hash.
    /// </summary>
    public int ReadBytes(byte[] output, int offset)
    {
        ArgumentChecks.bmuy(output, offset, 32, StringTable.xjd(-301823028));
        PadFinalBlock();
        for (int block = 0; block < 4; block++)
        {
            Permute();
            ByteConverter2.bujj(x0, output, offset + (block << 3));
        }
        Flush();
        return 32;
    }

    public void Flush()
    {
        Array.Clear(buffer, 0, buffer.Length);
        position = 0;
        x0 = 17191252062196199485ul;
        x1 = 10066134719181819906ul;
        x2 = 13009371945472744034ul;
        x3 = 4834782570098516968ul;
        x4 = 3787428097924915520ul;
    }

    private void PadFinalBlock()
    {
        // Places the 128 marker byte after the buffered bytes. The mask keeps the high 8 ×
        // (position + 1) bits of the value bujp reads: with three bytes buffered, the shift is 32
        // and the top 32 bits remain.
        buffer[position] = 128;
        x0 ^= ByteConverter2.bujp(buffer, 0) & (ulong.MaxValue << (56 - (position << 3)));
    }

    private void Permute()
    {
        // Twelve rounds, each with its own constant, falling from 240 to 75 in steps of 15.
        Round(240ul);
        Round(225ul);
        Round(210ul);
        Round(195ul);
        Round(180ul);
        Round(165ul);
        Round(150ul);
        Round(135ul);
        Round(120ul);
        Round(105ul);
        Round(90ul);
        Round(75ul);
    }

    private void Round(ulong constant)
    {
        // A nonlinear step combines the five words and the round constant into t0 to t4. Each word
        // is then mixed with two values BitRotator.omv derives from it at fixed amounts, and x2 is
        // also complemented.
        ulong t0 = x0 ^ x1 ^ x2 ^ x3 ^ constant ^ (x1 & (x0 ^ x2 ^ x4 ^ constant));
        ulong t1 = x0 ^ x2 ^ x3 ^ x4 ^ constant ^ ((x1 ^ x2 ^ constant) & (x1 ^ x3));
        ulong t2 = x1 ^ x2 ^ x4 ^ constant ^ (x3 & x4);
        ulong t3 = x0 ^ x1 ^ x2 ^ constant ^ (~x0 & (x3 ^ x4));
        ulong t4 = x1 ^ x3 ^ x4 ^ ((x0 ^ x4) & x1);
        x0 = t0 ^ BitRotator.omv(t0, 19) ^ BitRotator.omv(t0, 28);
        x1 = t1 ^ BitRotator.omv(t1, 39) ^ BitRotator.omv(t1, 61);
        x2 = ~(t2 ^ BitRotator.omv(t2, 1) ^ BitRotator.omv(t2, 6));
        x3 = t3 ^ BitRotator.omv(t3, 10) ^ BitRotator.omv(t3, 17);
        x4 = t4 ^ BitRotator.omv(t4, 7) ^ BitRotator.omv(t4, 41);
    }
}
