/*
 * Computes a SHA-256 digest through the HashAlgorithm pipeline. HashCore feeds input to
 * ProcessBlock in 64-byte blocks, keeps any partial block in buffer between calls, and counts
 * compressed bytes in processedLength. HashFinal pads the remainder with the message bit length
 * and returns the eight state words as 32 big-endian bytes. state holds the chaining words that
 * every block updates.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

internal sealed partial class Sha256Hasher3 : HashAlgorithm
{
    private byte[] buffer;

    private int bufferLength;

    private long processedLength;

    private uint[] state;

    private static uint[] roundConstants;

    protected override void HashCore(byte[] data, int offset, int count)
    {
        int index;
        if (bufferLength > 0)
        {
            // Input too small to complete the pending block is only appended, so 50 buffered bytes
            // plus 10 new ones stay buffered as 60.
            if (count < 64 - bufferLength)
            {
                Array.Copy(data, offset, buffer, bufferLength, count);
                bufferLength += count;
                return;
            }

            // Otherwise the buffer is topped up to 64 bytes and compressed. With 50 bytes buffered
            // and 100 arriving, 14 bytes complete the block and 86 remain.
            index = 64 - bufferLength;
            Array.Copy(data, offset, buffer, bufferLength, index);
            ProcessBlock(buffer, 0);
            processedLength += 64L;
            bufferLength = 0;
            offset += index;
            count -= index;
        }

        // Whole blocks are compressed straight from the caller's array; in the example, one
        // 64-byte block out of the 86 bytes.
        for (index = 0; index < count - count % 64; index += 64)
        {
            ProcessBlock(data, offset + index);
            processedLength += 64L;
        }

        // The tail, 22 bytes in that example, is kept for the next call or for padding.
        int remainder = count % 64;
        if (remainder != 0)
        {
            Array.Copy(data, count - remainder + offset, buffer, 0, remainder);
            bufferLength = remainder;
        }
    }

    protected override byte[] HashFinal()
    {
        return Finish(buffer, 0, bufferLength);
    }

    private void ProcessBlock(byte[] data, int offset)
    {
        // Message schedule: the block's 16 big-endian words followed by 48 derived words.
        uint[] schedule = new uint[64];
        uint a = state[0];
        uint b = state[1];
        uint c = state[2];
        uint d = state[3];
        uint e = state[4];
        uint f = state[5];
        uint g = state[6];
        uint h = state[7];
        uint[] words = ToUInt32Array(data, offset, 64);
        Array.Copy(words, 0, schedule, 0, words.Length);
        for (int t = 16; t < 64; t++)
        {
            // Each new word mixes rotated and shifted copies of words t-2 and t-15 with words t-7
            // and t-16. Rotations are written as pairs of shifts.
            schedule[t] = ((schedule[t - 2] >> 17 | schedule[t - 2] << 15) ^ (schedule[t - 2] >> 19 | schedule[t - 2] << 13) ^ schedule[t - 2] >> 10) + schedule[t - 7] + ((schedule[t - 15] >> 7 | schedule[t - 15] << 25) ^ (schedule[t - 15] >> 18 | schedule[t - 15] << 14) ^ schedule[t - 15] >> 3) + schedule[t - 16];
        }

        for (int t = 0; t < 64; t++)
        {
            // temp1 adds h, rotations of e, the choose function of e, f and g, the round constant
            // and the schedule word. temp2 adds rotations of a to the majority of a, b and c.
            uint temp1 = h + ((e >> 6 | e << 26) ^ (e >> 11 | e << 21) ^ (e >> 25 | e << 7)) + (e & f ^ ~e & g) + roundConstants[t] + schedule[t];
            uint temp2 = ((a >> 2 | a << 30) ^ (a >> 13 | a << 19) ^ (a >> 22 | a << 10)) + (a & b ^ a & c ^ b & c);
            h = g;
            g = f;
            f = e;
            e = d + temp1;
            d = c;
            c = b;
            b = a;
            a = temp1 + temp2;
        }

        // The block result is added into the chaining state, wrapping modulo 2^32.
        state[0] += a;
        state[1] += b;
        state[2] += c;
        state[3] += d;
        state[4] += e;
        state[5] += f;
        state[6] += g;
        state[7] += h;
    }

    private byte[] Finish(byte[] data, int offset, int length)
    {
        Pad(data, offset, length);
        List<byte> result = new List<byte>();
        foreach (uint word in state)
        {
            byte[] bytes = FromUInt32Array(new uint[] { word }, 0, 1);
            result.AddRange(bytes);
        }

        return result.ToArray();
    }

    private void Pad(byte[] data, int offset, int length)
    {
        // Padding brings the final bytes to 56 so the 8-byte length ends a block. With 10 bytes
        // left, padding is 46 and one 64-byte block is hashed. With 60 left, padding is 60 and two
        // blocks are hashed.
        int padding = (int)(length + processedLength & 63L);
        padding = 56 - padding;
        if (padding < 1)
        {
            padding += 64;
        }

        byte[] block = new byte[length + padding + 8];
        Array.Copy(data, offset, block, 0, length);
        // A single 1 bit follows the message, and zeros fill the rest.
        block[length] = 128;
        // Total message length in bits, stored big-endian in the last 8 bytes.
        ulong bitLength = ((ulong)processedLength + (ulong)length) * 8ul;
        Array.Copy(FromUInt64Array(new ulong[] { bitLength }, 0, 1), 0, block, block.Length - 8, 8);
        ProcessBlock(block, 0);
        if (block.Length == 128)
        {
            ProcessBlock(block, 64);
        }
    }

    private static uint[] ToUInt32Array(byte[] data, int offset, int count)
    {
        if (count + offset > data.Length)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580726746));
        }

        if (count % 4 != 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580726757));
        }

        uint[] result = new uint[count / 4];
        int position = offset;
        for (int i = 0; i < result.Length; i++)
        {
            // Reads four bytes big-endian into one word.
            result[i] = (uint)((data[position++] & 255) << 24 | (data[position++] & 255) << 16 | (data[position++] & 255) << 8) | data[position++] & 255u;
        }

        return result;
    }

    private static byte[] FromUInt64Array(ulong[] values, int offset, int count)
    {
        if (count + offset > values.Length)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580726776));
        }

        // Keeps count * 8 within int range.
        if (count > 268435455)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580462971));
        }

        byte[] result = new byte[count * 8];
        for (int i = offset; i < offset + count; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                // The most significant byte is written first.
                result[(i - offset) * 8 + (7 - j)] = (byte)(values[i] >> j * 8);
            }
        }

        return result;
    }

    private static byte[] FromUInt32Array(uint[] values, int offset, int count)
    {
        if (count + offset > values.Length)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580726746));
        }

        // Keeps count * 4 within int range.
        if (count > 536870911)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580462860));
        }

        byte[] result = new byte[count * 4];
        for (int i = offset; i < offset + count; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                result[(i - offset) * 4 + (3 - j)] = (byte)(values[i] >> j * 8);
            }
        }

        return result;
    }
}
