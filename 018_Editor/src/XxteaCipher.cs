using System;

/// <summary>
/// Implements the XXTEA block cipher.
/// </summary>
internal static class XxteaCipher
{
    // This is the correction factor that we will be applying.
    private const uint Delta = 0x9E3779B9;

    /// <summary>
    /// One XXTEA mixing step: combines the neighbours y and z with the running sum and picks one of
    /// the four key words from the low two bits of p and the round's e.
    /// </summary>
    private static uint Mix(uint sum, uint y, uint z, int p, uint e, uint[] key)
    {
        return ((z >> 5 ^ y << 2) + (y >> 3 ^ z << 4)) ^ ((sum ^ y) + (key[p & 3 ^ (int)e] ^ z));
    }
    /// <summary>
    /// Encrypts a range of bytes in place with the XXTEA algorithm.
    /// This function modifies the byte array passed into it directly.
    /// </summary>
    /// <param name="data">the data that is to be encrypted, which will be modified with encrypted data.</param>
    /// <param name="offset">the position of the first byte to encrypt.</param>
    /// <param name="length">the number of bytes to encrypt.</param>
    /// <param name="key">the key that will be used; it must not be longer than 16 bytes.</param>
    public static void Encrypt(byte[] data, int offset, int length, byte[] key)
    {
        if ((data == null || data.Length == 0))
        {
            // Null or empty data is returned untouched without checking the other arguments.
            return;
        }
        else
        {
            // Length must be a whole number of 32-bit words and at least two words, because the
            // algorithm needs at least two values to mix; for example 8 bytes give two words and
            // 12 bytes give three.
            if (offset + length > data.Length || length % 4 != 0 || length < 8)
            {
                throw new System.ArgumentException("Data should be 8 byte chunks");
            }
            // Keys shorter than 16 bytes leave the remaining key words zero, so a 10-byte key
            // fills two and a half words.
            if (key == null || key.Length > 16)
            {
                throw new System.ArgumentNullException("key");
            }
            // Bytes are packed little-endian into words, transformed, and written back over the
            // same range of data.
            uint[] values = new uint[length / 4];
            ToUInt32Array(data, offset, length, values, 0);
            uint[] keyValues = new uint[4];
            byte[] paddedKey = new byte[16];
            Array.Copy(key, paddedKey, key.Length);
            ToUInt32Array(paddedKey, 0, paddedKey.Length, keyValues, 0);
            EncryptBlock(values, keyValues);
            ToByteArray(values, 0, values.Length, data, offset);
        }
    }
    private static void EncryptBlock(uint[] values, uint[] key)
    {
        int p;
        int last = values.Length - 1;
        // A single word cannot be mixed, so the values stay unchanged.
        if (last < 1)
        {
            return;
        }
        uint sum;
        uint z = values[last];
        sum = 0;
        uint y;
        uint mixed;
        // Fewer words get more rounds: two words give 6 + 26 = 32 rounds, while 52 or more words
        // give 6 + 1 = 7.
        int rounds = 6 + 52 / (last + 1);
        while (0 < rounds--)
        {
            sum += Delta;
            // e selects which key words this round uses, taken from bits 2 and 3 of the running
            // sum.
            uint e = sum >> 2 & 3;
            for (p = 0; p < last; p++)
            {
                y = values[p + 1];
                ref var current = ref values[p];
                current = (mixed = current + Mix(sum, y, z, p, e, key));
                z = mixed;
            }
            // The last word wraps around and uses the first word as its right neighbour.
            y = values[0];
            ref var lastValue = ref values[last];
            lastValue = (mixed = lastValue + Mix(sum, y, z, p, e, key));
            z = mixed;
        }
    }
    private static uint[] ToUInt32Array(byte[] source, int sourceOffset, int length, uint[] target, int targetOffset)
    {
        if (sourceOffset + length > source.Length)
        {
            throw new ArgumentException();
        }
        int count = length / 4;
        if (targetOffset + count > target.Length)
        {
            throw new ArgumentException();
        }
        for (int end = sourceOffset + length, i = sourceOffset; i < end; i += 4)
        {
            // Each word takes source[i] as its lowest byte; bytes 01 02 03 04 give 0x04030201.
            target[targetOffset + (i - sourceOffset) / 4] = (uint)(source[i] | source[i + 1] << 8 | source[i + 2] << 16 | source[i + 3] << 24);
        }
        return target;
    }
    private static void ToByteArray(uint[] source, int sourceOffset, int length, byte[] target, int targetOffset)
    {
        if (sourceOffset + length > source.Length)
        {
            throw new ArgumentException();
        }
        int count = length * 4;
        if (targetOffset + count > target.Length)
        {
            throw new ArgumentException();
        }
        for (int end = targetOffset + count, i = targetOffset; i < end; i += 4)
        {
            // Writes each word back lowest byte first, the inverse of ToUInt32Array.
            uint value = source[(i - targetOffset) / 4 + sourceOffset];
            target[i] = (byte)value;
            target[i + 1] = (byte)(value >> 8);
            target[i + 2] = (byte)(value >> 16);
            target[i + 3] = (byte)(value >> 24);
        }
    }
}
