/*
 * Computes a SHA-256 digest of a byte array in one call. ComputeHash feeds the whole message to
 * Transform, which runs Block on each full 64-byte chunk and keeps any tail in data, with its
 * length in datalen. DoFinal then pads that tail through PadMessage and turns the words in h into
 * big-endian bytes. bitlen counts bytes already compressed, in steps of 64, and is multiplied by 8
 * only when the length field is written. Block reads and updates the h words in place, so chunks
 * must be processed in message order.
 */
using System;

// SHA-256 hash implementation
internal sealed partial class Sha256Hasher2
{
    private byte[] data;
    private int datalen;
    private long bitlen;
    private byte[] hashval;
    private uint[] h;

    private static readonly uint[] k = 
    {
        0x428a2f98, 0x71374491, 0xb5c0fbcf, 0xe9b5dba5,
        0x3956c25b, 0x59f111f1, 0x923f82a4, 0xab1c5ed5,
        0xd807aa98, 0x12835b01, 0x243185be, 0x550c7dc3,
        0x72be5d74, 0x80deb1fe, 0x9bdc06a7, 0xc19bf174,
        0xe49b69c1, 0xefbe4786, 0x0fc19dc6, 0x240ca1cc,
        0x2de92c6f, 0x4a7484aa, 0x5cb0a9dc, 0x76f988da,
        0x983e5152, 0xa831c66d, 0xb00327c8, 0xbf597fc7,
        0xc6e00bf3, 0xd5a79147, 0x06ca6351, 0x14292967,
        0x27b70a85, 0x2e1b2138, 0x4d2c6dfc, 0x53380d13,
        0x650a7354, 0x766a0abb, 0x81c2c92e, 0x92722c85,
        0xa2bfe8a1, 0xa81a664b, 0xc24b8b70, 0xc76c51a3,
        0xd192e819, 0xd6990624, 0xf40e3585, 0x106aa070,
        0x19a4c116, 0x1e376c08, 0x2748774c, 0x34b0bcb5,
        0x391c0cb3, 0x4ed8aa4a, 0x5b9cca4f, 0x682e6ff3,
        0x748f82ee, 0x78a5636f, 0x84c87814, 0x8cc70208,
        0x90befffa, 0xa4506ceb, 0xbef9a3f7, 0xc67178f2
    };

    public byte[] ComputeHash(byte[] message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580323239));
        }

        Transform(message, 0, message.Length);
        hashval = DoFinal();
        // The result is cloned before Initialize runs, so the caller gets its own array, apart
        // from the hashval field.
        byte[] result = (byte[])hashval.Clone();
        Initialize();

        return result;
    }

    private void Transform(byte[] message, int pos, int len)
    {
        int offset;

        // If there is data from previous call, make up 64bytes and go Block operation
        if (datalen > 0)
        {
            // Trace with datalen 10: a len of 50 fits below 54 and is only buffered. A len of 60
            // fills the buffer with 54 bytes and compresses it, leaving pos advanced by 54 and len
            // at 6.
            if (len < 64 - datalen)
            {
                System.Array.Copy(message, pos, data, datalen, len);
                datalen += len;
                return;
            }

            offset = 64 - datalen;
            System.Array.Copy(message, pos, data, datalen, offset);
            Block(data, 0);
            bitlen += 64;
            datalen = 0;
            pos += offset;
            len -= offset;
        }

        // process each 512bits
        for (offset = 0; offset < len - len % 64; offset += 64)
        {
            Block(message, pos + offset);
            bitlen += 64;
        }

        // Save rest data.
        int remain = len % 64;
        if (remain != 0)
        {
            // The tail offset includes pos, which was already moved past any bytes used to fill
            // the buffer.
            System.Array.Copy(message, len - remain + pos, data, 0, remain);
            datalen = remain;
        }
    }

    private byte[] DoFinal()
    {
        return Finalize(data, 0, datalen);
    }

    private void Block(byte[] message, int pos)
    {
        int t;
        uint[] w = new uint[64];
        uint a = this.h[0];
        uint b = this.h[1];
        uint c = this.h[2];
        uint d = this.h[3];
        uint e = this.h[4];
        uint f = this.h[5];
        uint g = this.h[6];
        // The local h shadows the field: this.h refers to the chaining state, and plain h to the
        // eighth working variable.
        uint h = this.h[7];
        uint[] m = BigEndianToUInt32(message, pos, 64);

        System.Array.Copy(m, 0, w, 0, m.Length);
        // Extends the schedule with the two SHA-256 small sigma functions. Each rotation is
        // written as a right shift ORed with a left shift by 32 minus the count, e.g. rotate right
        // 17 as (x >> 17) | (x << 15).
        for (t = 16; t < 64; ++t)
        {
            w[t] = ((((w[t - 2] >> 17) | (w[t - 2] << 15)) ^ ((w[t - 2] >> 19) | (w[t - 2] << 13)) ^ (w[t - 2] >> 10)) + w[t - 7] + (((w[t - 15] >> 7) | (w[t - 15] << 25)) ^ ((w[t - 15] >> 18) | (w[t - 15] << 14)) ^ (w[t - 15] >> 3)) + w[t - 16]);
        }

        for (t = 0; t < 64; ++t)
        {
            uint tmp1 = h + (((e >> 6) | (e << 26)) ^ ((e >> 11) | (e << 21)) ^ ((e >> 25) | (e << 7))) + ((e & f) ^ (~e & g)) + k[t] + w[t];
            uint tmp2 = (((a >> 2) | (a << 30)) ^ ((a >> 13) | (a << 19)) ^ ((a >> 22) | (a << 10))) + ((a & b) ^ (a & c) ^ (b & c));
            h = g;
            g = f;
            f = e;
            e = d + tmp1;
            d = c;
            c = b;
            b = a;
            a = tmp1 + tmp2;
        }

        this.h[0] += a;
        this.h[1] += b;
        this.h[2] += c;
        this.h[3] += d;
        this.h[4] += e;
        this.h[5] += f;
        this.h[6] += g;
        this.h[7] += h;
    }

    private byte[] Finalize(byte[] part, int pos, int len)
    {
        PadMessage(part, pos, len);

        System.Collections.Generic.List<byte> output = new System.Collections.Generic.List<byte>();

        foreach (uint item in h)
        {
            byte[] bytes = toBytes(new[] { (item) }, 0, 1);
            output.AddRange(bytes);
        }

        return output.ToArray();
    }

    private void PadMessage(byte[] part, int pos, int len)
    {
        // bitlen only grows in steps of 64, so this reduces to len, which is below 64. Padding
        // then fills up to 56 bytes. Len 0 gives 56 and a 64-byte final buffer, and len 55 gives
        // 1. Len 56 gives 0, which becomes 64 and a 128-byte buffer holding two blocks.
        int paddingSize = (int)((len + bitlen) & 0x3F);
        paddingSize = 56 - paddingSize;
        if (paddingSize < 1)
        {
            paddingSize += 64;
        }

        // Pad the message
        byte[] lastPart = new byte[len + paddingSize + 8];
        System.Array.Copy(part, pos, lastPart, 0, len);
        lastPart[len] = 0x80; // Append 1
        // Total message length in bits, bytes already compressed plus this tail, times 8, written
        // big-endian into the last 8 bytes.
        byte[] tmpBytes = toBytes(new[] { ((ulong)bitlen + (ulong)len) * 8 }, 0, 1);
        System.Array.Copy(tmpBytes, 0, lastPart, lastPart.Length - 8, 8);

        Block(lastPart, 0);
        if (lastPart.Length == 128)
        {
            Block(lastPart, 64);
        }
    }

    private static uint[] BigEndianToUInt32(byte[] message, int pos, int len)
    {
        if (len + pos > message.Length)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580726746));
        }

        if (len % 4 != 0)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580726757));
        }

        uint[] result = new uint[len / 4];
        for (int i = 0, j = pos; i < result.Length; ++i)
        {
            // The first byte becomes the most significant: bytes 01 02 03 04 give 0x01020304.
            result[i] =
                (uint)(((message[j++] & 0xff) << 24) |
                ((message[j++] & 0xff) << 16) |
                ((message[j++] & 0xff) << 8)) |
                ((message[j++] & 0xffu));
        }
        return result;
    }

    private static byte[] toBytes(ulong[] x, int pos, int len)
    {
        if (len + pos > x.Length)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580726776));
        }

        if (len > int.MaxValue / 8)
        {
            throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580323256));
        }

        byte[] result = new byte[len * 8];
        for (int i = pos; i < pos + len; ++i)
        {
            for (int j = 0; j < 8; ++j)
            {
                // Byte j of each value goes to slot 7 - j, so the least significant byte lands
                // last and the output is big-endian.
                result[(i - pos) * 8 + 7 - j] = (byte)(x[i] >> (j * 8));
            }
        }
        return result;
    }

    private static byte[] toBytes(uint[] x, int pos, int len)
    {
        if (len + pos > x.Length)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580726746));
        }

        if (len > int.MaxValue / 4)
        {
            throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580322893));
        }

        byte[] result = new byte[len * 4];
        for (int i = pos; i < pos + len; ++i)
        {
            for (int j = 0; j < 4; ++j)
            {
                result[(i - pos) * 4 + 3 - j] = (byte)(x[i] >> (j * 8));
            }
        }
        return result;
    }
}
