/*
 * SHA-256 as a HashAlgorithm. HashCore buffers input and compresses each complete 64-byte block
 * into the chaining state, counting the bytes compressed. HashFinal pads the buffered tail with
 * 0x80, zeros and the 64-bit bit length, and compresses the final one or two blocks. It then
 * serializes the state into the digest. The static helpers read and write words big-endian.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

#pragma warning disable 1591

sealed partial class Sha256Hasher2 : HashAlgorithm
{
    /// <summary>
    /// Holds the partial block between HashCore calls; only the first bufferLength bytes, 0 to 63,
    /// are meaningful.
    /// </summary>
    private byte[] buffer;
    private int bufferLength;
    /// <summary>
    /// Bytes already compressed, always a multiple of 64; padding uses it to find the total message
    /// length.
    /// </summary>
    private long processedLength;
    private uint[] state;
    private static uint[] roundConstants;

    protected override void HashCore(byte[] data, int offset, int count)
    {
        // A leftover partial block is topped up first. If the new data cannot complete it, as with
        // 50 buffered plus 10 new, the bytes are appended (60 buffered) and nothing is compressed.
        if (bufferLength > 0)
        {
            if (count < 64 - bufferLength)
            {
                Array.Copy(data, offset, buffer, bufferLength, count);
                bufferLength += count;
                return;
            }

            // Otherwise the gap is filled and compressed: 50 buffered plus 100 new uses 14 bytes
            // here, leaving 86 for the loop below.
            int fill = 64 - bufferLength;
            Array.Copy(data, offset, buffer, bufferLength, fill);
            ProcessBlock(buffer, 0);
            processedLength += 64L;
            bufferLength = 0;
            offset += fill;
            count -= fill;
        }

        int i;
        // Whole blocks are compressed straight from the caller's array: of the 86 remaining, one
        // block of 64.
        for (i = 0; i < count - count % 64; i += 64)
        {
            ProcessBlock(data, offset + i);
            processedLength += 64L;
        }

        // The tail, 22 bytes in the example, goes to the start of the buffer; offset was already
        // advanced past the fill bytes.
        int rest = count % 64;
        if (rest != 0)
        {
            Array.Copy(data, count - rest + offset, buffer, 0, rest);
            bufferLength = rest;
        }
    }

    protected override byte[] HashFinal() => FinishHash(buffer, 0, bufferLength);

    private void ProcessBlock(byte[] data, int offset)
    {
        uint[] schedule = new uint[64];
        uint stateA = state[0];
        uint stateB = state[1];
        uint stateC = state[2];
        uint stateD = state[3];
        uint stateE = state[4];
        uint stateF = state[5];
        uint stateG = state[6];
        uint stateH = state[7];
        uint[] words = BytesToUInts(data, offset, 64);
        Array.Copy(words, 0, schedule, 0, words.Length);
        // Expands the 16 message words to 64 with the SHA-256 small sigma functions (rotations 7,
        // 18 and 17, 19; shifts 3 and 10).
        for (int i = 16; i < 64; i++)
        {
            schedule[i] = ((((schedule[i - 2] >> 17) | (schedule[i - 2] << 15)) ^ ((schedule[i - 2] >> 19) | (schedule[i - 2] << 13)) ^ (schedule[i - 2] >> 10)) + schedule[i - 7] + ((((schedule[i - 15] >> 7) | (schedule[i - 15] << 25)) ^ ((schedule[i - 15] >> 18) | (schedule[i - 15] << 14)) ^ (schedule[i - 15] >> 3)) + schedule[i - 16]));
        }

        // One compression round per schedule word; the eight working variables rotate each round
        // and are added back into state afterwards.
        for (int i = 0; i < 64; i++)
        {
            uint temp1 = stateH + (((stateE >> 6) | (stateE << 26)) ^ ((stateE >> 11) | (stateE << 21)) ^ ((stateE >> 25) | (stateE << 7))) + ((stateE & stateF) ^ ((~stateE) & stateG)) + roundConstants[i] + schedule[i];
            uint temp2 = (((stateA >> 2) | (stateA << 30)) ^ ((stateA >> 13) | (stateA << 19)) ^ ((stateA >> 22) | (stateA << 10))) + ((stateA & stateB) ^ (stateA & stateC) ^ (stateB & stateC));
            stateH = stateG;
            stateG = stateF;
            stateF = stateE;
            stateE = stateD + temp1;
            stateD = stateC;
            stateC = stateB;
            stateB = stateA;
            stateA = temp1 + temp2;
        }

        state[0] += stateA;
        state[1] += stateB;
        state[2] += stateC;
        state[3] += stateD;
        state[4] += stateE;
        state[5] += stateF;
        state[6] += stateG;
        state[7] += stateH;
    }

    private byte[] FinishHash(byte[] data, int offset, int count)
    {
        PadAndProcess(data, offset, count);
        List<byte> list = new List<byte>();
        uint[] array = state;
        // Each state word becomes four big-endian bytes, in state order.
        foreach (uint word in array)
        {
            byte[] collection = UIntsToBytes(new uint[1] { word }, 0, 1);
            list.AddRange(collection);
        }

        return list.ToArray();
    }

    private void PadAndProcess(byte[] data, int offset, int count)
    {
        // Counts the bytes between the data and the 8-byte length. Since processedLength is a
        // multiple of 64, only the tail matters. A tail of 10 gives 46 and a 64-byte array; 55
        // gives 1. A tail of 56 gives 0, raised to 64, and 60 gives -4, raised to 60, both making
        // a 128-byte array.
        int padding = (int)((count + processedLength) & 0x3F);
        padding = 56 - padding;
        if (padding < 1)
        {
            padding += 64;
        }

        byte[] array = new byte[count + padding + 8];
        Array.Copy(data, offset, array, 0, count);
        // The first padding byte is the 0x80 marker; the rest stay zero from allocation.
        array[count] = 128;
        // Total message length in bits, written big-endian into the last eight bytes.
        ulong bitLength = (ulong)(processedLength + count) * 8uL;
        Array.Copy(UlongsToBytes(new ulong[1] { bitLength }, 0, 1), 0, array, array.Length - 8, 8);
        ProcessBlock(array, 0);
        // A 128-byte array means the length did not fit beside the data, so a second block is
        // compressed.
        if (array.Length == 128)
        {
            ProcessBlock(array, 64);
        }
    }

    private static uint[] BytesToUInts(byte[] data, int offset, int count)
    {
        // Throws unless the range lies within data and its length is a multiple of 4. Each group
        // of four bytes becomes one word, first byte most significant.
        if (count + offset > data.Length)
        {
            throw new ArgumentException(StringTable5.Lookup(-844736455));
        }

        if (count % 4 != 0)
        {
            throw new ArgumentException(StringTable5.Lookup(-844736312));
        }

        uint[] array = new uint[count / 4];
        int i = 0;
        int position = offset;
        for (; i < array.Length; i++)
        {
            array[i] = (uint)(((data[position++] & 0xFF) << 24) | ((data[position++] & 0xFF) << 16) | ((data[position++] & 0xFF) << 8) | (data[position++] & 0xFF));
        }

        return array;
    }

    private static byte[] UlongsToBytes(ulong[] values, int offset, int count)
    {
        if (count + offset > values.Length)
        {
            throw new ArgumentException(StringTable5.Lookup(-844736293));
        }

        // Caps count so count * 8 fits in an int: 268435455 * 8 = 2147483640.
        if (count > 268435455)
        {
            throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844999521));
        }

        byte[] array = new byte[count * 8];
        for (int i = offset; i < offset + count; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                array[(i - offset) * 8 + (7 - j)] = (byte)(values[i] >> j * 8);
            }
        }

        return array;
    }

    private static byte[] UIntsToBytes(uint[] values, int offset, int count)
    {
        if (count + offset > values.Length)
        {
            throw new ArgumentException(StringTable5.Lookup(-844736455));
        }

        // Same cap for four-byte words: 536870911 * 4 = 2147483644.
        if (count > 536870911)
        {
            throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844999516));
        }

        byte[] array = new byte[count * 4];
        for (int i = offset; i < offset + count; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                // The byte shifted out by j * 8 lands at position 3 - j, so the most significant
                // byte comes first.
                array[(i - offset) * 4 + (3 - j)] = (byte)(values[i] >> j * 8);
            }
        }

        return array;
    }
}
