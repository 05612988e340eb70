// ReSharper disable All
using System;

/// <summary> 
/// Btea Encryption
/// </summary> 
internal static class ByteBlockCipher
{
    /// <summary> 
    /// Encodes the message. 
    /// </summary> 
    /// <param name="emsg">The message.</param>
    /// <param name="offset">an offset in array.</param>
    /// <param name="elen">The length.(Should be the multiplier of 4)</param>
    /// <param name="ekey">The key. 128 bits as an array of 4 uints. 16 bytes</param>
    public static void EncryptBytes(byte[] emsg, int offset, int elen, byte[] ekey)
    {
        if (emsg.Length == 0 || emsg.Length == 0)
        {
            return;
        }

        // Rejects a range that runs past the array, a length that is not a whole number of 32-bit
        // words, and anything under two words.
        if (offset + elen > emsg.Length || elen % 4 != 0 || elen < 8)
        {
            throw new ArgumentException("Invalid message to decrypt. You should provide the message to decrypt, offset and length. The length should be the multiplier of 4 which is less or equal tothe length of message.");
        }

        if (ekey == null || ekey.Length > 16)
        {
            throw new ArgumentNullException("ekey should not be null and the length should be 128 bites(16 bytes)");
        }

        // The message bytes are packed into elen / 4 words, so elen = 8 gives two words.
        var msg = new uint[elen / 4];
        ToInts(emsg, offset, elen, msg, 0);

        var key = new uint[4];
        ToInts(ekey, 0, ekey.Length, key, 0);

        Encrypt(msg, key);
        // The encrypted words are written back over the same bytes at offset, so the caller's
        // array is changed in place.
        ToBytes(msg, 0, msg.Length, emsg, offset);
    }

    /// <summary>
    /// Encrypts v in place with the four key words in k. An array of fewer than two words is left
    /// unchanged.
    /// </summary>
    private static void Encrypt(uint[] v, uint[] k)
    {
        var n = v.Length - 1;
        if (n < 1)
        {
            return;
        }

        uint y;
        var z = v[n];

        const uint delta = 0x9e3779b9;
        uint sum = 0;

        // The number of rounds falls as the block grows: two words (n = 1) give 6 + 52 / 2 = 32
        // rounds, and four words give 6 + 13 = 19.
        var q = 6 + 52 / (n + 1);
        while (0 < q--)
        {
            sum = unchecked(sum + delta);
            // e takes bits 2 and 3 of sum. Together with p & 3, it picks which key word MX uses.
            var e = sum >> 2 & 3;

            var p = 0;
            for (; p < n; p++)
            {
                y = v[p + 1];
                // Each word is updated from its right neighbour y and the just-updated left value
                // z, so the words must be processed in this order.
                z = v[p] = unchecked(v[p] + MX(sum, y, z, p, e, k));
            }

            y = v[0];
            // After the loop p equals n and y wraps round to v[0], so the last word is mixed with
            // the first.
            z = v[n] = unchecked(v[n] + MX(sum, y, z, p, e, k));
        }
    }

    private static uint MX(uint sum, uint y, uint z, int p, uint e, uint[] k)
    {
        // Combines both neighbours, the running sum and key word k[(p & 3) ^ e] into the value
        // added to the current word.
        return ((z >> 5 ^ y << 2) + (y >> 3 ^ z << 4)) ^ ((sum ^ y) + (k[p & 3 ^ e] ^ z));
    }

    private static uint[] ToInts(byte[] source, int srcOffset, int srcLength, uint[] destination, int destOffset)
    {
        if (srcOffset + srcLength > source.Length)
        {
            throw new ArgumentException();
        }

        var destLength = srcLength / 4;
        if (destOffset + destLength > destination.Length)
        {
            throw new ArgumentException();
        }

        var lastIndex = srcOffset + srcLength;
        for (var i = srcOffset; i < lastIndex; i += 4)
        {
            // Packs bytes little-endian: bytes 01 02 03 04 become 0x04030201.
            destination[destOffset + ((i - srcOffset) / 4)] = source[i] | ((uint)source[i + 1]) << 8 | ((uint)source[i + 2]) << 16 | ((uint)source[i + 3]) << 24;
        }

        return destination;
    }

    private static void ToBytes(uint[] source, int srcOffset, int srcLength, byte[] destination, int destOffset)
    {
        if (srcOffset + srcLength > source.Length)
        {
            throw new ArgumentException();
        }

        var destLength = srcLength * 4;
        if (destOffset + destLength > destination.Length)
        {
            throw new ArgumentException();
        }

        var lastIndex = destOffset + destLength;
        for (var i = destOffset; i < lastIndex; i += 4)
        {
            // Reverses ToInts by splitting each word low byte first, so 0x04030201 becomes 01 02
            // 03 04.
            var d = source[((i - destOffset) / 4) + srcOffset];
            destination[i] = (byte)d;
            destination[i + 1] = (byte)(d >> 8);
            destination[i + 2] = (byte)(d >> 16);
            destination[i + 3] = (byte)(d >> 24);
        }
    }
}
