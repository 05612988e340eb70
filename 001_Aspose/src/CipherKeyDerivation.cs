/*
 * Maps algorithm names to key sizes in bits, and derives key bytes by feeding a counter, the key
 * length and a seed through a byte stream. Each round reads back one block until enough bytes
 * exist.
 */
using System;
using System.Collections.Generic;

internal sealed class CipherKeyDerivation
{
    /// <summary>
    /// Lookups ignore case, and an unknown name makes the indexer throw KeyNotFoundException.
    /// </summary>
    private static readonly IDictionary<string, int> KeySizes;

    static CipherKeyDerivation()
    {
        KeySizes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        KeySizes.Add(StringTable.xjd(-301426713), 128);
        KeySizes.Add(StringTable.xjd(-301765538), 192);
        KeySizes.Add(StringTable.xjd(-301426693), 256);
        KeySizes.Add(StringTable.xjd(-301765560), 256);
        KeySizes.Add(StringTable.xjd(-301426699), 256);
        KeySizes.Add(StringTable.xjd(-301844545), 192);
        KeySizes.Add(StringTable.xjd(-301844563), 256);
    }

    internal static int GetKeySize(IByteStream c)
    {
        return KeySizes[c.ReadText()];
    }

    internal static int GetKeySizeFromName(AlgorithmSpec c)
    {
        string text = c.AlgorithmName();
        // Only the text before the first separator is looked up. With no separator, IndexOf gives
        // -1 and Substring throws.
        return KeySizes[text.Substring(0, text.IndexOf(StringTable.xjd(-301357307)))];
    }

    internal static void DeriveKeyCounterMode(IByteStream c, byte[] seed, int keyBits, byte[] output)
    {
        int targetLen = (keyBits + 7) / 8;
        int mLen = c.Position();
        int count = targetLen / mLen;
        int ct = 1;
        byte[] mBytes = new byte[mLen];
        byte[] msg = new byte[5];
        ByteConverter2.bujl((uint)keyBits, msg, 1);
        // Runs count + 1 rounds, each copying one block whose length comes from c.Position().
        // Example: keyBits 256 with a 20-byte block gives 32 target bytes, copied as 20 and then
        // 12; an exact multiple ends with a zero-length copy.
        for (var i1 = 0; i1 <= count; i1++)
        {
            msg[0] = (byte)ct;
            c.WriteBytes(msg, 0, msg.Length);
            c.WriteBytes(seed, 0, seed.Length);
            c.ReadBytes(mBytes, 0);
            int remainBytes = Math.Min(mLen, targetLen - i1 * mLen);
            Array.Copy(mBytes, 0, output, i1 * mLen, remainBytes);
            ct++;
        }
        // Shifts the whole output right so that only keyBits bits remain. For example, keyBits 100
        // gives 13 bytes and a 4-bit shift, and each byte takes in the low 4 bits of the byte
        // before it.
        if (keyBits % 8 != 0)
        {
            int shift = 8 - keyBits % 8;
            uint lowBitsOfLastByte = 0;
            for (var m = 0; m != targetLen; m++)
            {
                uint mByte = output[m];
                output[m] = (byte)((mByte >> shift) | (lowBitsOfLastByte << (8 - shift)));
                lowBitsOfLastByte = mByte;
            }
        }
    }
}
