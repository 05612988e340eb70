/*
 * Encrypts a range of a byte array in place with the XXTEA block algorithm. Encrypt checks the
 * range and key, packs the bytes into little-endian 32-bit words and pads the key to four words.
 * EncryptBlocks then runs the rounds, calling Mix for every word, and the words are unpacked back
 * over the same bytes.
 */
#pragma warning disable 0169, 1591

using Aspose.Diagram;

internal static class XxteaCipher
{
    #region Xxtea Algorithm
    private static uint Mix(uint sum, uint y, uint z, int p, uint e, uint[] key)
    {
        // C# precedence groups this as ((z>>5 ^ y<<2) + (y>>3 ^ z<<4)) ^ ((sum ^ y) + (key[(p & 3)
        // ^ e] ^ z)), so the key index is always 0 to 3.
        return (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (key[p & 3 ^ (long)(ulong)e] ^ z);
    }
    #endregion

    public static void Encrypt(byte[] data, int offset, int length, byte[] key)
    {
        if (data.Length == 0 || data.Length == 0)
        {
            return;
        }

        // The length must be a multiple of 4 and at least 8, so there are at least two words; 12
        // bytes give three words.
        if (offset + length > data.Length || (length % 4 != 0) || (length < 8))
        {
            throw new System.ArgumentException(StringTable.GetString2(-231415997));
        }

        // Keys longer than 16 bytes are rejected; shorter keys are copied into a 16-byte buffer
        // whose remaining bytes stay zero.
        if (key == null || key.Length > 16)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231415978));
        }

        uint[] blocks = new uint[length / 4];
        ToUInt32Array(data, offset, length, blocks, 0);
        uint[] keyWords = new uint[4];
        byte[] paddedKey = new byte[16];
        System.Array.Copy(key, paddedKey, key.Length);
        ToUInt32Array(paddedKey, 0, paddedKey.Length, keyWords, 0);
        EncryptBlocks(blocks, keyWords);
        // The encrypted words overwrite the same range of data they were read from.
        ToByteArray(blocks, 0, blocks.Length, data, offset);
    }

    private static void EncryptBlocks(uint[] v, uint[] key)
    {
        int p;
        int n = v.Length - 1;
        if (n < 1)
        {
            return;
        }

        uint sum;
        uint z = v[n];
        sum = 0;
        uint y, mixed;
        // Fewer words get more rounds: 2 words give 6 + 52/2 = 32 rounds, and 14 words give 6 +
        // 52/14 = 9.
        int rounds = 6 + 52 / (n + 1);
        while (0 < rounds--)
        {
            // sum grows by this fixed amount each round with uint wraparound, and e takes bits 2
            // and 3 of it to vary the key index.
            sum += 2654435769;
            uint e = (sum >> 2) & 3;
            // Each word is updated from its already updated left neighbour z and its not yet
            // updated right neighbour y; the last word wraps around and uses the new v[0].
            for (p = 0; p < n; p++)
            {
                y = v[p + 1];
                v[p] = (mixed = v[p] + Mix(sum, y, z, p, e, key));
                z = mixed;
            }

            y = v[0];
            v[n] = (mixed = v[n] + Mix(sum, y, z, p, e, key));
            z = mixed;
        }
    }

    #region XXTEA Packing
    /// <summary>data为字节数组，长度为4的倍数，offset为开始下标，length为长度</summary>
    /// <returns>整型数组</returns>
    private static uint[] ToUInt32Array(byte[] data, int offset, int length, uint[] result, int index)
    {
        if (offset + length > data.Length)
        {
            throw new System.ArgumentException();
        }

        int count = length / 4;
        if (index + count > result.Length)
        {
            throw new System.ArgumentException();
        }

        int end = offset + length, pos;
        for (pos = offset; pos < end; pos += 4)
        {
            // Little-endian packing: bytes 01 02 03 04 become the word 0x04030201.
            result[index + ((pos - offset) / 4)] = (uint)(data[pos] | data[pos + 1] << 8 | data[pos + 2] << 16 | data[pos + 3] << 24);
        }

        return result;
    }

    /// <summary>INT数组按小端打包转BYTE数组</summary>
    private static void ToByteArray(uint[] values, int offset, int length, byte[] result, int index)
    {
        if (offset + length > values.Length)
        {
            throw new System.ArgumentException();
        }

        int count = length * 4;
        if (index + count > result.Length)
        {
            throw new System.ArgumentException();
        }

        int end = index + count, pos;
        for (pos = index; pos < end; pos += 4)
        {
            // Inverse of ToUInt32Array: the low byte is written first, so 0x04030201 becomes 01 02
            // 03 04.
            uint value = values[((pos - index) / 4) + offset];
            result[pos] = (byte)value;
            result[pos + 1] = (byte)(value >> 8);
            result[pos + 2] = (byte)(value >> 16);
            result[pos + 3] = (byte)(value >> 24);
        }
    }
    #endregion
}
