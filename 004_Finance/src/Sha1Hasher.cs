/// <summary>
/// Computes the SHA-1 digest of a whole byte array. ComputeHash feeds the message to Update, which
/// fills a 64-byte buffer and runs ProcessBlock, an 80-round compression, on each full block.
/// Finish then pads the remainder with 0x80, zeros and the 64-bit big-endian bit length, and writes
/// the five state words big-endian as 20 bytes. Initialize restores the start constants afterwards
/// so the instance can be reused. A 3-byte tail gets 53 pad bytes and one block, while a 60-byte
/// tail gets 60 and two blocks. A null message throws ArgumentNullException.
/// </summary>
internal sealed class Sha1Hasher
{

    private uint[] state;
    private long processedLength;
    private byte[] buffer;
    private int bufferCount;
    private uint[] words;
    private byte[] hashValue;

    public Sha1Hasher()
        {
            state = new uint[5];
            buffer = new byte[64];
            words = new uint[80];
            Initialize();
        }

    public byte[] ComputeHash(byte[] message)
        {
            if (message == null)
                throw new System.ArgumentNullException(StringTable2.fmp(1901583378));

            Update(message, 0, message.Length);
            hashValue = Finish();
            Initialize();
            return hashValue;
        }

    private void Update(byte[] data, int offset, int len)
        {
            int position;
            if (bufferCount != 0)
            {
                if (len < 64 - bufferCount)
                {
                    System.Array.Copy(data, offset, buffer, bufferCount, len);
                    bufferCount += len;
                    return;
                }

                position = 64 - bufferCount;
                System.Array.Copy(data, offset, buffer, bufferCount, position);
                ProcessBlock(buffer, 0);
                bufferCount = 0;
                offset += position;
                len -= position;
            }

            for (position = 0; position < len - len % 64; position += 64)
                ProcessBlock(data, offset + position);

            if (len % 64 != 0)
            {
                System.Array.Copy(data, len - len % 64 +
                    offset, buffer, 0, len % 64);
                bufferCount = len % 64;
            }
        }

    private byte[] Finish()
        {
            byte[] result = new byte[20];
            ProcessFinalBlock(buffer, 0, bufferCount);
            for (int i = 0; i < 5; i++)
            for (int j = 0; j < 4; j++)
                result[i * 4 + j] = (byte) (state[i] >> 8 * (3 - j));

            return result;
        }

    private void Initialize()
        {
            processedLength = 0L;
            bufferCount = 0;
            state[0] = 0x67452301u;
            state[1] = 0xefcdab89u;
            state[2] = 0x98badcfeu;
            state[3] = 0x10325476u;
            state[4] = 0xc3d2e1f0u;
        }

    private void ProcessBlock(byte[] data, int offset)
        {
            processedLength += 64;

            int i = 0;
            for (; i < 16; i++)
            {
                int index = offset + 4 * i;
                words[i] = (uint)data[index] << 24 | (uint)data[index + 1] << 16 |
                    (uint)data[index + 2] << 8 | data[index + 3];
            }

            for (; i < 80; i++)
            {
                uint mixed = words[i - 3] ^ words[i - 8] ^ words[i - 14] ^ words[i - 16];
                words[i] = mixed << 1 | mixed >> 31;
            }

            uint a = state[0];
            uint b = state[1];
            uint c = state[2];
            uint d = state[3];
            uint e = state[4];

            for (i = 0; i < 80; i++)
            {
                uint f;
                uint k;
                if (i < 20)
                {
                    f = (c ^ d) & b ^ d;
                    k = 0x5a827999u;
                }
                else if (i < 40)
                {
                    f = b ^ c ^ d;
                    k = 0x6ed9eba1u;
                }
                else if (i < 60)
                {
                    f = b & c | b & d | c & d;
                    k = 0x8f1bbcdcu;
                }
                else
                {
                    f = b ^ c ^ d;
                    k = 0xca62c1d6u;
                }

                uint temp = (a << 5 | a >> 27) + f + e + k + words[i];
                e = d;
                d = c;
                c = b << 30 | b >> 2;
                b = a;
                a = temp;
            }

            state[0] += a;
            state[1] += b;
            state[2] += c;
            state[3] += d;
            state[4] += e;
        }

    private void ProcessFinalBlock(byte[] data, int offset, int len)
        {

            int padding;
            byte[] block;
            int i;
            int j;
            long total = processedLength + len;
            padding = 56 - (int) (total % 64);
            if (padding < 1)
                padding += 64;

            block = new byte[len + padding + 8];
            for (i = 0; i < len; i++)
                block[i] = data[i + offset];

            block[len] = 0x80;
            for (j = len + 1; j < len + padding; j++)
                block[j] = 0x00;

            long bitLength = total << 3;
            WriteBigEndianLength(bitLength, block, len + padding);
            ProcessBlock(block, 0);
            if (len + padding + 8 == 128)
                ProcessBlock(block, 64);
        }

    internal void WriteBigEndianLength(long l, byte[] t, int index)
        {
            t[index++] = (byte) (l >> 56);
            t[index++] = (byte) (l >> 48);
            t[index++] = (byte) (l >> 40);
            t[index++] = (byte) (l >> 32);
            t[index++] = (byte) (l >> 24);
            t[index++] = (byte) (l >> 16);
            t[index++] = (byte) (l >> 8);
            t[index] = (byte) l;
        }
}
