/*
 * Computes a SHA-1 digest of a byte array. ComputeHash feeds Update, which compresses each whole
 * 64-byte block with ProcessBlock and keeps any tail in buffer. Digest then pads the tail, appends
 * the bit length and writes the five state words out. Reset restores the standard initial
 * constants afterwards, so the instance can be reused. All intermediate values live in instance
 * fields, so one hash runs at a time per instance.
 */
using System;

internal sealed class HashEncoder
{
    private uint[] state;
    /// <summary>
    /// Counts bytes already compressed; Pad adds the buffered tail to get the total message length.
    /// </summary>
    private long processedBytes;
    private byte[] buffer;
    private int bufferCount;
    private uint[] schedule;

    public HashEncoder()
    {
        this.state = new uint[5];
        this.buffer = new byte[64];
        this.schedule = new uint[80];
        this.Reset();
    }

    public byte[] ComputeHash(byte[] Message)
    {
        byte[] digest = null;

        if (null == Message)
            throw new ArgumentNullException("Message");

        this.Update(Message, 0, Message.Length);
        digest = this.Digest();
        // Resetting after each digest keeps the next ComputeHash call independent of this one.
        this.Reset();
        return digest;
    }

    private void Update(byte[] Message, int offset, int Length)
    {
        int index;

        if (0 != bufferCount)
        {
            if (Length < 64 - bufferCount)
            {
                Array.Copy(Message, offset, buffer, bufferCount, Length);
                bufferCount += Length;
                return;
            }
            else
            {
                index = 64 - bufferCount;
                Array.Copy(Message, offset, buffer, bufferCount, index);
                this.ProcessBlock(buffer, 0);
                bufferCount = 0;
                offset += index;
                Length -= index;
            }
        }

        // Whole blocks are compressed straight from the input; only the remainder is copied into
        // buffer.
        for (index = 0; index < Length - Length % 64; index += 64)
        {
            this.ProcessBlock(Message, offset + index);
        }

        if (0 != Length % 64)
        {
            Array.Copy(Message, Length - Length % 64 + offset, buffer, 0, Length % 64);
            bufferCount = Length % 64;
        }
    }

    private byte[] Digest()
    {
        byte[] result = new byte[20];
        this.Pad(buffer, 0, bufferCount);
        uint i = 0;
        for (; i < 5; ++i)
        {
            for (int index = 0; index < 4; ++index)
            {
                // Each 32-bit word is written most significant byte first, giving the 20-byte
                // result.
                result[i * 4 + index] = (byte)(state[i] >> 8 * (3 - index));
            }
        }
        return result;
    }

    private void Reset()
    {
        processedBytes = 0;
        bufferCount = 0;

        state[0] = 0x67452301;
        state[1] = 0xefcdab89;
        state[2] = 0x98badcfe;
        state[3] = 0x10325476;
        state[4] = 0xc3d2e1f0;
    }

    private void ProcessBlock(byte[] data, int offset)
    {
        processedBytes += 64;
        int i = 0;
        for (; i < 16; ++i)
        {
            int index = (int)((UInt32)offset + 4 * i);
            // Input words are read big-endian; the other 64 schedule words are XOR mixes rotated
            // left by one.
            schedule[i] = ((uint)data[index] << 24) | ((uint)data[index + 1] << 16) | ((uint)data[index + 2] << 8) | ((uint)data[index + 3]);
        }

        for (i = 16; i < 80; ++i)
        {
            uint mixed = schedule[i - 3] ^ schedule[i - 8] ^ schedule[i - 14] ^ schedule[i - 16];
            schedule[i] = (mixed << 1) | (mixed >> 31);
        }

        uint a = state[0];
        uint b = state[1];
        uint c = state[2];
        uint d = state[3];
        uint e = state[4];

        for (i = 0; i < 80; ++i)
        {
            uint f;
            uint k;
            // The 80 rounds fall into four stages of 20, each with its own mixing function and
            // constant.
            if (i < 20)
            {
                f = ((c ^ d) & b) ^ d;
                k = 0x5a827999;
            }
            else if (i < 40)
            {
                f = b ^ c ^ d;
                k = 0x6ed9eba1;
            }
            else if (i < 60)
            {
                f = (b & c) | (b & d) | (c & d);
                k = 0x8f1bbcdc;
            }
            else
            {
                f = b ^ c ^ d;
                k = 0xca62c1d6;
            }
            uint temp = ((a << 5) | (a >> 27)) + f + e + k + schedule[i];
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

    private void Pad(byte[] data, int offset, int Length)
    {
        long total = processedBytes + Length;
        // The padding must reach 56 mod 64, with at least one byte for the 0x80 marker. Example: a
        // total of 10 gives a 64-byte block. A total of 60 gives -4, which becomes 60, and 128
        // bytes across two blocks.
        int i = 56 - (int)(total % 64);
        if (i < 1)
            i += 64;

        byte[] padded = new byte[Length + i + 8];
        int index;
        for (index = 0; index < Length; ++index)
        {
            padded[index] = data[index + offset];
        }

        padded[Length] = 0x80;
        for (int fill = Length + 1; fill < Length + i; ++fill)
        {
            padded[fill] = 0;
        }

        // The message length is stored in bits, big-endian, in the last 8 bytes.
        long bitCount = total * 8;
        this.WriteBigEndianLong(bitCount, padded, Length + i);

        this.ProcessBlock(padded, 0);
        if (Length + i + 8 == 128)
            this.ProcessBlock(padded, 64);
    }

    internal void WriteBigEndianLong(long value, byte[] target, int position)
    {
        target[position++] = (byte)(value >> 56);
        target[position++] = (byte)(value >> 48);
        target[position++] = (byte)(value >> 40);
        target[position++] = (byte)(value >> 32);
        target[position++] = (byte)(value >> 24);
        target[position++] = (byte)(value >> 16);
        target[position++] = (byte)(value >> 8);
        target[position] = (byte)value;
    }
}
