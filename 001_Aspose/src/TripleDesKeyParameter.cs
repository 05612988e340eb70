/*
 * Validates and normalises Triple-DES key bytes before handing them to KeyParameterBase. A 16-byte
 * key is expanded to 24 bytes, and a 24-byte key is copied as it is. Any other length is rejected,
 * as is a key with a weak 8-byte part. Static helpers test weak parts and whether the parts of a
 * key differ from each other.
 */
using System;

internal sealed class TripleDesKeyParameter : KeyParameterBase
{
    public TripleDesKeyParameter(byte[] key) : base(CheckKeyLength(key, 0, key.Length))
    {
    }

    public TripleDesKeyParameter(byte[] key, int off, int len) : base(CheckKeyLength(key, off, len))
    {
    }

    private static byte[] CheckKeyLength(byte[] key, int off, int len)
    {
        // A 16-byte key becomes parts 1, 2, 1: bytes 0 to 15 are copied, then bytes 0 to 7 again
        // at 16 to 23.
        byte[] k = new byte[24];
        switch (len)
        {
            case 16:
                Array.Copy(key, off, k, 0, 16);
                Array.Copy(key, off, k, 16, 8);
                break;
            case 24:
                Array.Copy(key, off, k, 0, 24);
                break;
            default:
                // The exception message ends with the rejected length.
                throw new ArgumentException(StringTable.GetString(-301846654) + len.ToString(),
                    StringTable.GetString(-301846560));
        }

        // The weak test runs on all three 8-byte parts of the expanded 24-byte copy.
        if (ContainsWeakKey(k))
            throw new ArgumentException(StringTable.GetString(-301846563));

        return k;
    }

    /// <summary>
    /// Each 8-byte part from offset up to offset plus length is checked against the weak-key test.
    /// </summary>
    public static bool ContainsWeakKeyIn(byte[] key, int offset, int length)
    {
        for (int i = offset; i < offset + length; i += 8)
        {
            if (KeyParameterBase.IsWeakKey(key, i))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Checks every 8-byte part from offset to the end of the array.
    /// </summary>
    public static bool ContainsWeakKeyFrom(byte[] key, int offset)
    {
        return ContainsWeakKeyIn(key, offset, key.Length - offset);
    }

    public static bool ContainsWeakKey(byte[] key)
    {
        return ContainsWeakKeyIn(key, 0, key.Length);
    }

    /// <summary>
    /// A 16-byte key only needs its two halves to differ. Any other length is treated as three
    /// 8-byte parts that must differ pairwise. Example: parts A, B, A give false, because parts one
    /// and three match.
    /// </summary>
    public static bool HasDistinctKeyParts(byte[] key, int offset)
    {
        if (key.Length != 16)
            return AreAllKeyPartsDistinct(key, offset);
        return HasDifferingHalves(key, offset);
    }

    /// <summary>
    /// The result is ORed across the 8 positions, so a single differing byte is enough.
    /// </summary>
    public static bool HasDifferingHalves(byte[] key, int offset)
    {
        bool b1 = false;
        for (int i = offset; i != offset + 8; i++)
        {
            b1 |= !(key[i] == key[i + 8]);
        }
        return b1;
    }

    public static bool AreAllKeyPartsDistinct(byte[] key, int offset)
    {
        bool b1 = false, b2 = false, b3 = false;
        for (int i = offset; i != offset + 8; i++)
        {
            b1 |= !(key[i] == key[i + 8]);
            b2 |= !(key[i] == key[i + 16]);
            b3 |= !(key[i + 8] == key[i + 16]);
        }
        return b1 & b2 & b3;
    }
}
