/*
 * Computes SHA-1 digests of byte arrays. ComputeHash passes the whole input to Update, which runs
 * ProcessBlock on every full 64-byte block and keeps the remainder in buffer. Finish pads that
 * remainder with a 0x80 byte, zeros and the bit length, compresses it, and writes the five state
 * words big-endian into a 20-byte digest. Initialize then restores the starting state and clears
 * the counters, so a single instance can hash several inputs one after another.
 */
using System;

internal sealed class Sha1Hasher6
{
    private uint[] state;
    /// <summary>
    /// Bytes already compressed, always a multiple of 64; adding the buffered count gives the
    /// message length used for padding.
    /// </summary>
    private long processedLength;
    private byte[] buffer;
    private int bufferCount;
    /// <summary>
    /// The 80-word message schedule, rebuilt for every block.
    /// </summary>
    private uint[] schedule;
    private byte[] hashValue;

    public Sha1Hasher6()
    {
        state = new uint[5];
        buffer = new byte[64];
        schedule = new uint[80];
        Initialize();
    }

    public byte[] ComputeHash(byte[] data)
    {
        if (data == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580462950));
        }
        Update(data, 0, data.Length);
        hashValue = Finish();
        Initialize();
        return hashValue;
    }

    private void Update(byte[] data, int offset, int count)
    {
        int index;
        // A partly filled buffer is topped up first; if the new data cannot complete it, the data
        // is only appended.
        if (bufferCount != 0)
        {
            if (count < 64 - bufferCount)
            {
                Array.Copy(data, offset, buffer, bufferCount, count);
                bufferCount += count;
                return;
            }
            index = 64 - bufferCount;
            Array.Copy(data, offset, buffer, bufferCount, index);
            ProcessBlock(buffer, 0);
            bufferCount = 0;
            offset += index;
            count -= index;
        }
        // Full blocks are read straight from data; for example, count 150 processes offsets 0 and
        // 64 and buffers the last 22 bytes.
        for (index = 0; index < count - count % 64; index += 64)
        {
            ProcessBlock(data, offset + index);
        }
        if (count % 64 != 0)
        {
            Array.Copy(data, count - count % 64 + offset, buffer, 0, count % 64);
            bufferCount = count % 64;
        }
    }

    private byte[] Finish()
    {
        byte[] digest = new byte[20];
        ProcessFinalBlock(buffer, 0, bufferCount);
        for (int word = 0; word < 5; word++)
        {
            for (int part = 0; part < 4; part++)
            {
                digest[word * 4 + part] = (byte)(state[word] >> 8 * (3 - part));
            }
        }
        return digest;
    }

    private void Initialize()
    {
        processedLength = 0L;
        bufferCount = 0;
        state[0] = 1732584193u;
        state[1] = 4023233417u;
        state[2] = 2562383102u;
        state[3] = 271733878u;
        state[4] = 3285377520u;
    }

    private void ProcessBlock(byte[] data, int offset)
    {
        processedLength += 64L;
        // Loads the block as 16 big-endian 32-bit words.
        for (int i = 0; i < 16; i++)
        {
            int index = offset + 4 * i;
            schedule[i] = (uint)data[index] << 24 | (uint)data[index + 1] << 16 | (uint)data[index + 2] << 8 | data[index + 3];
        }
        for (int i = 16; i < 80; i++)
        {
            // Each later word is the XOR of four earlier words, rotated left by one bit.
            uint value = schedule[i - 3] ^ schedule[i - 8] ^ schedule[i - 14] ^ schedule[i - 16];
            schedule[i] = value << 1 | value >> 31;
        }
        uint a = state[0];
        uint b = state[1];
        uint c = state[2];
        uint d = state[3];
        uint e = state[4];
        for (int i = 0; i < 80; i++)
        {
            uint mix;
            uint constant;
            // Four rounds of 20 steps each, with their own mixing function and constant.
            if (i < 20)
            {
                mix = (c ^ d) & b ^ d;
                constant = 1518500249u;
            }
            else if (i < 40)
            {
                mix = b ^ c ^ d;
                constant = 1859775393u;
            }
            else if (i < 60)
            {
                mix = b & c | b & d | c & d;
                constant = 2400959708u;
            }
            else
            {
                mix = b ^ c ^ d;
                constant = 3395469782u;
            }
            uint next = (a << 5 | a >> 27) + mix + e + constant + schedule[i];
            e = d;
            d = c;
            // b is rotated left by 30 bits as it moves into c.
            c = b << 30 | b >> 2;
            b = a;
            a = next;
        }
        state[0] += a;
        state[1] += b;
        state[2] += c;
        state[3] += d;
        state[4] += e;
    }

    private void ProcessFinalBlock(byte[] data, int offset, int count)
    {
        long totalLength = processedLength + count;
        // Padding covers the 0x80 byte and the zeros, so the length ends at a 64-byte boundary; a
        // total of 10 bytes gives padding 46 and one block, while 60 bytes gives -4+64=60 and a
        // 128-byte block.
        int padding = 56 - (int)(totalLength % 64L);
        // At least one byte is needed for 0x80, so a total of 56 gives 0, which becomes 64.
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
        for (int i = count + 1; i < count + padding; i++)
        {
            block[i] = 0;
        }
        // The length is written in bits, so the byte count is shifted left by 3.
        WriteBitLength(totalLength << 3, block, count + padding);
        ProcessBlock(block, 0);
        // Because processedLength is a multiple of 64, the padded size is always 64 or 128 bytes.
        if (count + padding + 8 == 128)
        {
            ProcessBlock(block, 64);
        }
    }

    /// <summary>
    /// Writes value as eight big-endian bytes starting at offset.
    /// </summary>
    internal static void WriteBitLength(long value, byte[] buffer, int offset)
    {
        buffer[offset++] = (byte)(value >> 56);
        buffer[offset++] = (byte)(value >> 48);
        buffer[offset++] = (byte)(value >> 40);
        buffer[offset++] = (byte)(value >> 32);
        buffer[offset++] = (byte)(value >> 24);
        buffer[offset++] = (byte)(value >> 16);
        buffer[offset++] = (byte)(value >> 8);
        buffer[offset] = (byte)value;
    }
}
