/*
 * Computes a SHA-1 style 20-byte digest of a whole byte array in one call. ComputeHash feeds the
 * data to HashCore, which runs ProcessBlock over each full 64-byte block and keeps any remainder
 * in buffer. HashFinal pads that remainder with a 0x80 marker, zeros and the 64-bit message length
 * in bits, processes the last one or two blocks, and reads the state out big-endian. Initialize
 * resets the state after each digest so the instance can be reused.
 */
using System;

internal sealed class Sha1Hasher3
{
    private uint[] state;

    private ulong processedLength;

    private byte[] buffer;

    private int bufferLength;

    private uint[] words;

    private byte[] hash;

    internal Sha1Hasher3()
    {
        state = new uint[5];
        buffer = new byte[64];
        words = new uint[80];
        // Sets the starting chaining state before the first hash; ComputeHash resets it again
        // after each digest.
        Initialize();
    }

    internal byte[] ComputeHash(byte[] data)
    {
        if (data == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580933184));
        }
        HashCore(data, 0, data.Length);
        hash = HashFinal();
        Initialize();
        return hash;
    }

    private void HashCore(byte[] data, int offset, int count)
    {
        if (bufferLength != 0)
        {
            if (count < 64 - bufferLength)
            {
                Buffer.BlockCopy(data, offset, buffer, bufferLength, count);
                bufferLength += count;
                return;
            }
            int fill = 64 - bufferLength;
            Buffer.BlockCopy(data, offset, buffer, bufferLength, fill);
            ProcessBlock(buffer, 0);
            bufferLength = 0;
            offset += fill;
            count -= fill;
        }
        // Whole blocks are processed directly from the input; for count 150 that means blocks at 0
        // and 64, leaving 22 bytes buffered.
        for (int i = 0; i < count - count % 64; i += 64)
        {
            ProcessBlock(data, offset + i);
        }
        if (count % 64 != 0)
        {
            Buffer.BlockCopy(data, count - count % 64 + offset, buffer, 0, count % 64);
            bufferLength = count % 64;
        }
    }

    private byte[] HashFinal()
    {
        byte[] digest = new byte[20];
        ProcessFinalBlock(buffer, 0, bufferLength);
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                // Each state word is emitted most significant byte first: 0x01234567 becomes 01 23
                // 45 67.
                digest[i * 4 + j] = (byte)(state[i] >> 8 * (3 - j));
            }
        }
        return digest;
    }

    private void Initialize()
    {
        processedLength = 0uL;
        bufferLength = 0;
        state[0] = 1732584193u;
        state[1] = 4023233417u;
        state[2] = 2562383102u;
        state[3] = 271733878u;
        state[4] = 3285377520u;
    }

    private void ProcessBlock(byte[] data, int offset)
    {
        // Counts bytes, not bits; ProcessFinalBlock converts to bits with a shift by 3.
        processedLength += 64uL;
        int index = offset;
        for (int i = 0; i < 16; i++)
        {
            words[i] = ((uint)data[index] << 24) | ((uint)data[index + 1] << 16) | ((uint)data[index + 2] << 8) | data[index + 3];
            index += 4;
        }
        for (int j = 16; j < 80; j++)
        {
            uint mixed = words[j - 3] ^ words[j - 8] ^ words[j - 14] ^ words[j - 16];
            // Expands the 16 input words to 80, with each new word rotated left by one bit.
            words[j] = (mixed << 1) | (mixed >> 31);
        }
        uint a = state[0];
        uint b = state[1];
        uint c = state[2];
        uint d = state[3];
        uint e = state[4];
        for (int t = 0; t < 80; t++)
        {
            uint f;
            uint k;
            if (t < 20)
            {
                f = ((c ^ d) & b) ^ d;
                k = 1518500249u;
            }
            else if (t < 40)
            {
                f = b ^ c ^ d;
                k = 1859775393u;
            }
            else if (t < 60)
            {
                f = (b & c) | (b & d) | (c & d);
                k = 2400959708u;
            }
            else
            {
                f = b ^ c ^ d;
                k = 3395469782u;
            }
            // a is rotated left by 5 and b by 30; the five working words then shift down one place
            // per round.
            uint temp = ((a << 5) | (a >> 27)) + f + e + k + words[t];
            e = d;
            d = c;
            c = (b << 30) | (b >> 2);
            b = a;
            a = temp;
        }
        state[0] += a;
        state[1] += b;
        state[2] += c;
        state[3] += d;
        state[4] += e;
    }

    private void ProcessFinalBlock(byte[] data, int offset, int count)
    {
        ulong totalLength = processedLength + (ulong)count;
        // Because processedLength is always a multiple of 64, the low six bits equal count. For
        // count 55 padding is 1, giving one 64-byte block; for count 56 it is 0, which becomes 64
        // and a 128-byte block; for count 0 it is 56.
        int padding = 56 - (int)(totalLength & 0x3F);
        if (padding < 1)
        {
            padding += 64;
        }
        byte[] block = new byte[count + padding + 8];
        for (int i = 0; i < count; i++)
        {
            block[i] = data[i + offset];
        }
        block[count] = 128;
        for (int j = count + 1; j < count + padding; j++)
        {
            block[j] = 0;
        }
        ulong bitLength = totalLength << 3;
        WriteLengthBigEndian(bitLength, block, count + padding);
        ProcessBlock(block, 0);
        // A second block is processed only when the padding spilled past the first 64 bytes.
        if (count + padding + 8 == 128)
        {
            ProcessBlock(block, 64);
        }
    }

    /// <summary>
    /// Writes the eight bytes of value from most significant to least, starting at offset.
    /// </summary>
    internal void WriteLengthBigEndian(ulong value, byte[] target, int offset)
    {
        for (int shift = 56; shift >= 0; shift -= 8)
        {
            target[offset++] = (byte)(value >> shift);
        }
    }
}
