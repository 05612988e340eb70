/*
 * Reduces a byte stream to a 32-byte digest with a sponge-style design over a 48-byte state. Input
 * is gathered into 16-byte blocks, and each block is XORed into the front of the state with a
 * padding bit after it, then followed by a 12-round permutation. ReadBytes finishes the message,
 * squeezes two 16-byte halves and calls Flush, which restores the starting state so the object can
 * be reused. WriteByte and WriteBytes share the buffer, its length and the flag recording whether
 * any block has been absorbed.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class SpongeHasher : IByteStream
{
    private readonly byte[] state = new byte[48];

    private readonly byte[] buffer = new byte[16];

    private int bufferLength;

    /// <summary>
    /// Set once a full block has been absorbed; because of it, an empty message still gets one
    /// padded, permuted block in ReadBytes.
    /// </summary>
    private bool hasAbsorbed;

    private static readonly uint[] RoundConstants = new uint[12]
    {
        88u, 56u, 960u, 208u, 288u, 20u, 96u, 44u, 896u, 240u,
        416u, 18u
    };

    public SpongeHasher()
    {
        Flush();
    }

    [SpecialName]
    public string ReadText()
    {
        return StringTable.xjd(-301818822L);
    }

    /// <summary>
    /// 32 is the number of bytes ReadBytes writes, and Length's 16 is the block size.
    /// </summary>
    public int Position()
    {
        return 32;
    }

    public int Length()
    {
        return 16;
    }

    public void WriteByte(byte value)
    {
        buffer[bufferLength] = value;
        int length = ++bufferLength;
        // A full buffer is absorbed at once, so ReadBytes adds no extra block when the input
        // length is a multiple of 16.
        if (length == 16)
        {
            AbsorbBlock(buffer, 0, 16);
            Permute();
            hasAbsorbed = true;
            bufferLength = 0;
        }
    }

    public void WriteBytes(byte[] input, int offset, int count)
    {
        ArgumentChecks.bmux(input, offset, count, StringTable.xjd(-301825750L));
        if (count >= 1)
        {
            // Example: with 10 bytes pending and count 40, 6 bytes fill the buffer, which is
            // absorbed; two 16-byte blocks are then absorbed straight from input, and the last 2
            // bytes are kept, so bufferLength ends at 2.
            int available = 16 - bufferLength;
            if (count < available)
            {
                Array.Copy(input, offset, buffer, bufferLength, count);
                bufferLength += count;
                return;
            }
            int processed = 0;
            if (bufferLength > 0)
            {
                Array.Copy(input, offset, buffer, bufferLength, available);
                processed += available;
                AbsorbBlock(buffer, 0, 16);
                Permute();
                hasAbsorbed = true;
            }
            int remaining;
            while (true)
            {
                remaining = count - processed;
                if (remaining < 16)
                {
                    break;
                }
                AbsorbBlock(input, offset + processed, 16);
                Permute();
                hasAbsorbed = true;
                processed += 16;
            }
            Array.Copy(input, offset + processed, buffer, 0, remaining);
            bufferLength = remaining;
        }
    }

    public int ReadBytes(byte[] output, int offset)
    {
        ArgumentChecks.bmuy(output, offset, 32, StringTable.xjd(-301823028L));
        // Pending bytes, possibly none, are absorbed as a final padded block; when nothing is
        // pending but blocks were absorbed, the last full block already carried its padding bit.
        if (bufferLength > 0 || !hasAbsorbed)
        {
            AbsorbBlock(buffer, 0, bufferLength);
            Permute();
        }
        Array.Copy(state, 0, output, offset, 16);
        state[0] = (byte)(state[0] ^ 1u);
        Permute();
        Array.Copy(state, 0, output, offset + 16, 16);
        Flush();
        return 32;
    }

    public void Flush()
    {
        ArrayCopier.acrp(state, 0);
        ArrayCopier.acrp(buffer, 0);
        bufferLength = 0;
        hasAbsorbed = false;
        // After ArrayCopier.acrp runs on both arrays and the counters are cleared, the lowest bit
        // of byte 47 is flipped as part of the starting state.
        state[47] = (byte)(state[47] ^ 1u);
    }

    private void Permute()
    {
        // The state is read as twelve 32-bit words in three rows of four, with word i of row r at
        // byte offset 16r + 4i.
        uint a00 = ByteConverter2.bujo(state, 0);
        uint a01 = ByteConverter2.bujo(state, 4);
        uint a02 = ByteConverter2.bujo(state, 8);
        uint a03 = ByteConverter2.bujo(state, 12);
        uint a10 = ByteConverter2.bujo(state, 16);
        uint a11 = ByteConverter2.bujo(state, 20);
        uint a12 = ByteConverter2.bujo(state, 24);
        uint a13 = ByteConverter2.bujo(state, 28);
        uint a20 = ByteConverter2.bujo(state, 32);
        uint a21 = ByteConverter2.bujo(state, 36);
        uint a22 = ByteConverter2.bujo(state, 40);
        uint a23 = ByteConverter2.bujo(state, 44);
        for (int round = 0; round < 12; round++)
        {
            // Each word is XORed with the parity of the column to its left (column 0 uses column
            // 3), rotated by 5 and by 14 bits.
            uint p0 = a00 ^ a10 ^ a20;
            uint p1 = a01 ^ a11 ^ a21;
            uint p2 = a02 ^ a12 ^ a22;
            uint p3 = a03 ^ a13 ^ a23;
            uint e0 = BitOperations.RotateLeft(p3, 5) ^ BitOperations.RotateLeft(p3, 14);
            uint e1 = BitOperations.RotateLeft(p0, 5) ^ BitOperations.RotateLeft(p0, 14);
            uint e2 = BitOperations.RotateLeft(p1, 5) ^ BitOperations.RotateLeft(p1, 14);
            uint e3 = BitOperations.RotateLeft(p2, 5) ^ BitOperations.RotateLeft(p2, 14);
            a00 ^= e0;
            a10 ^= e0;
            a20 ^= e0;
            a01 ^= e1;
            a11 ^= e1;
            a21 ^= e1;
            a02 ^= e2;
            a12 ^= e2;
            a22 ^= e2;
            a03 ^= e3;
            a13 ^= e3;
            a23 ^= e3;
            // Row 1 shifts one column right, wrapping, and row 2 rotates 11 bits before the round
            // constant enters word 0.
            uint b00 = a00;
            uint b01 = a01;
            uint b02 = a02;
            uint b03 = a03;
            uint b10 = a13;
            uint b11 = a10;
            uint b12 = a11;
            uint b13 = a12;
            uint b20 = BitOperations.RotateLeft(a20, 11);
            uint b21 = BitOperations.RotateLeft(a21, 11);
            uint b22 = BitOperations.RotateLeft(a22, 11);
            uint b23 = BitOperations.RotateLeft(a23, 11);
            b00 ^= RoundConstants[round];
            // Each word takes the AND of the complement of the next row's word with the word two
            // rows on; reading only b copies keeps every input at its pre-step value.
            a00 = b00 ^ (~b10 & b20);
            a01 = b01 ^ (~b11 & b21);
            a02 = b02 ^ (~b12 & b22);
            a03 = b03 ^ (~b13 & b23);
            a10 = b10 ^ (~b20 & b00);
            a11 = b11 ^ (~b21 & b01);
            a12 = b12 ^ (~b22 & b02);
            a13 = b13 ^ (~b23 & b03);
            b20 ^= ~b00 & b10;
            b21 ^= ~b01 & b11;
            b22 ^= ~b02 & b12;
            b23 ^= ~b03 & b13;
            // Row 1 rotates 1 bit, while row 2 swaps columns 0 with 2 and 1 with 3 and rotates 8
            // bits.
            a10 = BitOperations.RotateLeft(a10, 1);
            a11 = BitOperations.RotateLeft(a11, 1);
            a12 = BitOperations.RotateLeft(a12, 1);
            a13 = BitOperations.RotateLeft(a13, 1);
            a20 = BitOperations.RotateLeft(b22, 8);
            a21 = BitOperations.RotateLeft(b23, 8);
            a22 = BitOperations.RotateLeft(b20, 8);
            a23 = BitOperations.RotateLeft(b21, 8);
        }
        ByteConverter2.bujk(a00, state, 0);
        ByteConverter2.bujk(a01, state, 4);
        ByteConverter2.bujk(a02, state, 8);
        ByteConverter2.bujk(a03, state, 12);
        ByteConverter2.bujk(a10, state, 16);
        ByteConverter2.bujk(a11, state, 20);
        ByteConverter2.bujk(a12, state, 24);
        ByteConverter2.bujk(a13, state, 28);
        ByteConverter2.bujk(a20, state, 32);
        ByteConverter2.bujk(a21, state, 36);
        ByteConverter2.bujk(a22, state, 40);
        ByteConverter2.bujk(a23, state, 44);
    }

    private void AbsorbBlock(byte[] input, int offset, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // With 5 pending bytes, state[0..4] take the input and the padding bit goes to
            // state[5]; an empty final block puts it in state[0].
            state[i] = (byte)(state[i] ^ input[offset++]);
        }
        state[count] = (byte)(state[count] ^ 1u);
    }
}
