using System;

internal static class ByteTransform
{
    /// <summary>
    /// The XXTEA mixing step. The key word is picked by the low two bits of p combined with the
    /// round's e.
    /// </summary>
    private static uint Mix(uint z, uint y, uint sum, int p, uint e, uint[] k)
    {
        uint v = (((z >> 5) ^ (y << 2)) + ((y >> 3) ^ (z << 4)))
            ^ ((sum ^ y) + (k[(p & 3) ^ e] ^ z));
        return v;
    }

    /// <summary>
    ///   XXTEA-encrypts size bytes starting at offset in buf with key.
    /// </summary>
    /// <param name="buf">The buffer contain the bytes to be encrypted.</param>
    /// <param name="offset">The start offset of buffer for encryption.</param>
    /// <param name="size">Size of bytes to be encrypted. You must make sure the size is a multiple of 4.</param>
    /// <param name="key">The encryption key. The maximum length is 16 bytes.</param>
    public static void EncryptBytes(byte[] buf, int offset, int size, byte[] key)
    {
        if (buf.Length == 0 || buf.Length == 0) return;

        // At least two words are needed because Encrypt does nothing for fewer. The bytes are
        // encrypted in place.
        if (offset + size > buf.Length || (size % 4) != 0 || size < 8)
        {
            throw new ArgumentException(StringTable2.GetString(1901583906));
        }

        if (key == null || key.Length > 16)
        {
            throw new ArgumentNullException(StringTable2.GetString(1901583919));
        }

        uint[] buf32 = new uint[size / 4];
        PackBytesIntoWords(buf, offset, size, buf32, 0);
        // A key shorter than 16 bytes leaves the remaining words zero. Its length must be a
        // multiple of 4, because packing reads four bytes per step.
        uint[] key32 = new uint[4];
        PackBytesIntoWords(key, 0, key.Length, key32, 0);
        Encrypt(buf32, key32);
        UnpackWordsIntoBytes(buf32, 0, buf32.Length, buf, offset);
    }

    private static void Encrypt(uint[] v, uint[] k)
    {
        int p;
        int n = v.Length - 1;
        if (n < 1) return;

        uint z = v[n], y;
        uint delta = 0x9e3779b9;
        uint sum = 0;
        // Eight bytes (two words) get 6 + 52/2 = 32 rounds; sixteen bytes get 6 + 13 = 19.
        int rounds = 6 + 52 / (n + 1);

        while (0 < rounds--)
        {
            sum += delta;
            uint e = sum >> 2 & 3;
            for (p = 0; p < n; p++)
            {
                y = v[p + 1];
                z = (v[p] += Mix(z, y, sum, p, e, k));
            }

            // The last word mixes with v[0], already updated this round, and p equals n at this
            // point.
            y = v[0];
            z = (v[n] += Mix(z, y, sum, p, e, k));
        }
    }

    /// <summary>
    /// Pack bytes into unsigned integers.
    /// </summary>
    private static uint[] PackBytesIntoWords(
        byte[] src, int nSrcOffset, int nBytes, uint[] dst, int nDstOffset)
    {
        if (nSrcOffset + nBytes > src.Length)
        {
            throw new ArgumentException();
        }

        int size = nBytes / 4;
        if (nDstOffset + size > dst.Length)
        {
            throw new ArgumentException();
        }

        // Packing is little-endian: bytes 01 02 03 04 become 0x04030201.
        for (int nSrcLast = nSrcOffset + nBytes, n = nSrcOffset; n < nSrcLast; n += 4)
        {
            dst[nDstOffset + (n - nSrcOffset) / 4] = (uint)src[n]
                | (uint)src[n + 1] << 8
                | (uint)src[n + 2] << 16
                | (uint)src[n + 3] << 24;
        }

        return dst;
    }

    /// <summary>
    /// Unpack words to bytes .
    /// </summary>
    private static void UnpackWordsIntoBytes(uint[] src, int nSrcOffset, int nWords, byte[] dst, int nDstOffset)
    {
        if (nSrcOffset + nWords > src.Length)
        {
            throw new ArgumentException();
        }

        int nBytes = nWords * 4;
        if (nDstOffset + nBytes > dst.Length)
        {
            throw new ArgumentException();
        }

        for (int nDstLast = nDstOffset + nBytes, n = nDstOffset; n < nDstLast; n += 4)
        {
            uint word = src[(n - nDstOffset) / 4 + nSrcOffset];
            dst[n] = (byte)word;
            dst[n + 1] = (byte)(word >> 8);
            dst[n + 2] = (byte)(word >> 16);
            dst[n + 3] = (byte)(word >> 24);
        }
    }
}
