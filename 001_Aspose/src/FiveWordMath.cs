/*
 * Static helpers for numbers held as five ulong words, with index 0 least significant, as
 * ToBigInteger's byte placement shows. Callers allocate with Create (five words) or CreateWide
 * (ten), then copy, compare or test in place; no method checks lengths, so shorter arrays throw
 * IndexOutOfRangeException.
 */
using System;

internal static class FiveWordMath
{
    public static void Copy(ulong[] source, ulong[] target)
    {
        target[0] = source[0];
        target[1] = source[1];
        target[2] = source[2];
        target[3] = source[3];
        target[4] = source[4];
    }

    public static void CopyFrom(ulong[] source, int sourceOffset, ulong[] target, int targetOffset)
    {
        target[targetOffset] = source[sourceOffset];
        target[targetOffset + 1] = source[sourceOffset + 1];
        target[targetOffset + 2] = source[sourceOffset + 2];
        target[targetOffset + 3] = source[sourceOffset + 3];
        target[targetOffset + 4] = source[sourceOffset + 4];
    }

    public static ulong[] Create()
    {
        return new ulong[5];
    }

    public static ulong[] CreateWide()
    {
        return new ulong[10];
    }

    public static bool Equal(ulong[] left, ulong[] right)
    {
        // Scans from the top word down and returns false at the first difference.
        for (int i = 4; i >= 0; i--)
        {
            if (left[i] != right[i])
            {
                return false;
            }
        }
        return true;
    }

    public static bool IsOne(ulong[] value)
    {
        // One means word 0 is 1 and words 1 to 4 are all zero.
        if (value[0] != 1ul)
        {
            return false;
        }
        for (int i = 1; i < 5; i++)
        {
            if (value[i] != 0ul)
            {
                return false;
            }
        }
        return true;
    }

    public static bool IsZero(ulong[] value)
    {
        for (int i = 0; i < 5; i++)
        {
            if (value[i] != 0ul)
            {
                return false;
            }
        }
        return true;
    }

    public static Org.BouncyCastle.Math.BigInteger ToBigInteger(ulong[] value)
    {
        byte[] bytes = new byte[40];
        for (int i = 0; i < 5; i++)
        {
            ulong word = value[i];
            if (word != 0ul)
            {
                // Word i goes to offset (4 - i) * 8, so word 4 lands at 0 and word 0 at 32; zero
                // words are skipped and leave that slice of the new array zero.
                ByteConverter2.bujj(word, bytes, (4 - i) << 3);
            }
        }
        // Sign 1 makes BouncyCastle read the 40 bytes as a non-negative big-endian magnitude.
        return new Org.BouncyCastle.Math.BigInteger(1, bytes);
    }
}
