/*
 * Static helpers that move integers into and out of byte arrays and IBinaryBuffer instances in
 * big- and little-endian order, pack bool arrays into bytes or ints through BitArray, and clamp or
 * mask values to a bit width. Readers build results by shifting each byte into place and OR-ing,
 * while writers peel bytes off with right shifts and a byte cast that keeps only the low eight
 * bits. The 64-bit readers combine two 32-bit reads, and each overload without an offset forwards
 * offset 0. No state is shared, and the readers and writers do no bounds checks of their own.
 */
using System;
using System.Collections;

internal static class ByteConversions
{
    /// <summary>
    /// Equals multiplying by 512 with wraparound, e.g. 1 &lt;&lt; 22 shifted by 9 lands in the sign
    /// bit and becomes negative.
    /// </summary>
    public static int ShiftLeft9(int value)
    {
        return value << 9;
    }

    /// <summary>
    /// C# masks an int shift count to five bits, so bitIndex 33 tests bit 1; TestBit(6, 1) gives 1
    /// and TestBit(6, 0) gives 0.
    /// </summary>
    public static byte TestBit(int value, int bitIndex)
    {
        return (byte)(((value & 1 << bitIndex) != 0) ? 1 : 0);
    }

    /// <summary>
    /// BitArray packs bits[0] into the lowest bit of byte 0, so {true, false, true} gives 0x05; the
    /// one-byte destination has room for eight bools only.
    /// </summary>
    public static byte[] BoolsToBytes(bool[] bits)
    {
        byte[] _bytes = new byte[1];
        var _bits = new BitArray(bits);
        _bits.CopyTo(_bytes, 0);
        return _bytes;
    }

    /// <summary>
    /// Same packing into a single int: bits[0] becomes bit 0, and 32 true values give -1.
    /// </summary>
    public static int BoolsToInt(bool[] bits)
    {
        int[] _ints = new int[1];
        var _bits = new BitArray(bits);
        _bits.CopyTo(_ints, 0);
        return _ints[0];
    }

    /// <summary>
    /// The bit at startIdx becomes bit 0 of the result, so at most 32 bits can be packed.
    /// </summary>
    public static int BitRangeToIntFlagged(BitArray _bits, int startIdx, int bitCount, bool restoreIndex)
    {
        int endIdx = startIdx + bitCount;

        // A range running past the end returns 0 rather than throwing, which callers cannot tell
        // apart from a real zero field; e.g. Count 8, startIdx 6, bitCount 4 gives endIdx 10 and
        // returns 0.
        if (endIdx > _bits.Count)
        {
            return 0;
        }

        var oneBits = new bool[bitCount];

        for (int idx = startIdx; idx < endIdx; idx++)
        {
            oneBits[idx - startIdx] = _bits[idx];
        }

        return BoolsToInt(oneBits);
    }

    public static int BitRangeToInt(BitArray _bits, int startIdx, int bitCount)
    {
        return BitRangeToIntFlagged(_bits, startIdx, bitCount, false);
    }

    public static byte ClampToByte(int value)
    {
        // Any bit above the low eight means the value is negative or above 255; the arithmetic
        // shift of -value then gives -1 (cast to 255) for 300 and 0 for -5.
        if ((value & ~0xff) != 0)
        {
            return (byte)(-value >> 31);
        }
        else
        {
            return (byte)value;
        }
    }

    public static long MaskLowBits(int i, int bits)
    {
        // Saturates i to a bits-wide unsigned field: with bits 4 the mask is 15, so 20 yields 15,
        // -3 yields 0, and 9 passes through unchanged.
        if ((i & ~((1 << bits) - 1)) != 0)
        {
            return 0xFFFFFFFFL & ((long)uint.MaxValue & (-i >> 31 & ((1 << bits) - 1)));
        }
        else
        {
            return 0xFFFFFFFFL & i;
        }
    }

    public static void WriteInt32BigEndian(byte[] buf, int i, int outOff)
    {
        // Most significant byte first: 0x12345678 writes 12 34 56 78 starting at outOff.
        buf[outOff + 0] = (byte)(i >> 24);
        buf[outOff + 1] = (byte)(i >> 16);
        buf[outOff + 2] = (byte)(i >> 8);
        buf[outOff + 3] = (byte)(i >> 0);
    }

    public static void WriteInt32BigEndian(IBinaryBuffer buf, int i, int outOff)
    {
        buf[outOff + 0] = (byte)(i >> 24);
        buf[outOff + 1] = (byte)(i >> 16);
        buf[outOff + 2] = (byte)(i >> 8);
        buf[outOff + 3] = (byte)(i >> 0);
    }
    public static void WriteInt32BigEndian(byte[] buf, int i)
    {
        WriteInt32BigEndian(buf, i, 0);
    }

    /// <summary>
    /// zOffset indexes the destination x and n indexes the source z, so four bytes z[n..n+3] land
    /// at x[zOffset..zOffset+3].
    /// </summary>
    public static void CopyFourBytes(byte[] x, byte[] z, int zOffset, int n)
    {
        for (int i = 0; i < (4); ++i)
        {
            x[zOffset + i] = z[n + i];
        }
    }

    public static void CopyFourBytes(IBinaryBuffer x, IBinaryBuffer z, int zOffset, int n)
    {
        for (int i = 0; i < (4); ++i)
        {
            x[zOffset + i] = z[n + i];
        }
    }

    /// <summary>
    /// Reads from the start of z and writes at zOffset in x.
    /// </summary>
    public static void CopyFourBytesAt(byte[] x, byte[] z, int zOffset)
    {
        for (int i = 0; i < (4); ++i)
        {
            x[zOffset + i] = z[i];
        }
    }

    public static void CopyFourBytesFromStart(byte[] x, byte[] z)
    {
        for (int i = 0; i < (4); ++i)
        {
            x[i] = z[i];
        }
    }

    public static void WriteInt32LittleEndian(IBinaryBuffer buf, int i, int outOff)
    {
        // Least significant byte first: 0x12345678 writes 78 56 34 12 starting at outOff.
        buf[outOff + 3] = (byte)(i >> 24);
        buf[outOff + 2] = (byte)(i >> 16);
        buf[outOff + 1] = (byte)(i >> 8);
        buf[outOff + 0] = (byte)(i >> 0);
    }

    public static void WriteInt32LittleEndian(byte[] buf, int i, int outOff)
    {
        buf[outOff + 3] = (byte)(i >> 24);
        buf[outOff + 2] = (byte)(i >> 16);
        buf[outOff + 1] = (byte)(i >> 8);
        buf[outOff + 0] = (byte)(i >> 0);
    }

    public static void WriteInt32LittleEndian(byte[] buf, int i)
    {
        buf[3] = (byte)(i >> 24);
        buf[2] = (byte)(i >> 16);
        buf[1] = (byte)(i >> 8);
        buf[0] = (byte)(i >> 0);
    }

    /// <summary>
    /// i is unsigned, so the shifts bring in zeros and the top byte is written as-is.
    /// </summary>
    public static void WriteInt64BigEndian(byte[] buf, ulong i, int outOff)
    {
        buf[outOff + 0] = (byte)(i >> 56);
        buf[outOff + 1] = (byte)(i >> 48);
        buf[outOff + 2] = (byte)(i >> 40);
        buf[outOff + 3] = (byte)(i >> 32);
        buf[outOff + 4] = (byte)(i >> 24);
        buf[outOff + 5] = (byte)(i >> 16);
        buf[outOff + 6] = (byte)(i >> 8);
        buf[outOff + 7] = (byte)(i >> 0);
    }

    public static void WriteInt64BigEndian(byte[] buf, ulong i)
    {
        WriteInt64BigEndian(buf, i, 0);
    }

    public static byte[] ToBytesBigEndian(int i)
    {
        byte[] buf = new byte[4];
        WriteInt32BigEndian(buf, i);
        return buf;
    }

    public static byte[] ToBytesLittleEndian(int i)
    {
        byte[] buf = new byte[4];
        WriteInt32LittleEndian(buf, i);
        return buf;
    }

    public static int MakeInt32(int b0, int b1, int b2, int b3)
    {
        // Nothing masks the arguments, so each must already be 0..255; e.g. (0x12, 0x34, 0x56,
        // 0x78) gives 0x12345678, while a negative b3 would set every upper bit.
        return (b0 << 24) | (b1 << 16) | (b2 << 8) | (b3);
    }

    public static int ReadInt16BigEndian(byte[] buf, int off)
    {
        // Bytes promote to non-negative ints, so the result is unsigned, 0..65535; FF FE reads as
        // 65534.
        int i = buf[off] << 8;
        ++off;
        i |= buf[off];
        return i;
    }

    public static int ReadInt16BigEndian(byte[] buf)
    {
        return ReadInt16BigEndian(buf, 0);
    }

    public static int ReadInt24BigEndian(byte[] buf, int off)
    {
        // Result is unsigned, 0..0xFFFFFF, with no sign extension.
        int i = buf[off] << 16;
        ++off;
        i = i | (buf[off] << 8);
        ++off;
        i = i | (buf[off]);
        return i;
    }

    public static int ReadInt24BigEndian(byte[] buf)
    {
        return ReadInt24BigEndian(buf, 0);
    }

    public static int ReadInt32BigEndian(byte[] buf, int off)
    {
        // A first byte of 0x80 or more makes the result negative.
        int i = buf[off] << 24;
        ++off;
        i |= buf[off] << 16;
        ++off;
        i |= buf[off] << 8;
        ++off;
        i |= buf[off];
        return i;
    }

    public static int ReadInt32BigEndian(byte[] buf)
    {
        return ReadInt32BigEndian(buf, 0);
    }

    public static long ReadInt64BigEndian(byte[] buf, int off)
    {
        ulong hi = (ulong)ReadInt32BigEndian(buf, off);
        // lo goes through uint so a set top bit does not sign-extend into the high half; hi's sign
        // extension is shifted out by << 32.
        ulong lo = (uint)ReadInt32BigEndian(buf, off + 4);
        return (long)((hi << 32) | lo);
    }

    public static long ReadInt64BigEndian(byte[] buf)
    {
        return ReadInt64BigEndian(buf, 0);
    }

    public static int SwapInt32Bytes(int i)
    {
        // Reverses the byte order, e.g. 0x12345678 becomes 0x78563412; masking with a long keeps
        // the top byte's move right from dragging sign bits down.
        return ((i & 0xFF) << 24) | ((i & 0xFF00) << 8) | ((i & 0xFF0000) >> 8) | (int)((i & 0xFF000000L) >> 24);
    }

    public static int ReadInt16LittleEndian(byte[] buf, int off)
    {
        // The byte at off is the least significant; results are unsigned 0..65535.
        int i = buf[off + 1] << 8;
        i |= buf[off];
        return i;
    }

    public static int ReadInt16LittleEndian(byte[] buf)
    {
        return ReadInt16LittleEndian(buf, 0);
    }

    public static int ReadInt24LittleEndian(byte[] buf, int off)
    {
        int i = buf[off + 2] << 16;
        i = i | (buf[off + 1] << 8);
        i = i | (buf[off]);
        return i;
    }

    public static int ReadInt24LittleEndian(byte[] buf)
    {
        return ReadInt24LittleEndian(buf, 0);
    }

    public static int ReadInt32LittleEndian(IBinaryBuffer buf, int off)
    {
        int i = buf[off + 3] << 24;
        i |= buf[off + 2] << 16;
        i |= buf[off + 1] << 8;
        i |= buf[off];
        return i;
    }

    public static int ReadInt32LittleEndian(byte[] buf, int off)
    {
        int i = buf[off + 3] << 24;
        i |= buf[off + 2] << 16;
        i |= buf[off + 1] << 8;
        i |= buf[off];
        return i;
    }

    public static int ReadInt32LittleEndian(byte[] buf)
    {
        return ReadInt32LittleEndian(buf, 0);
    }

    public static long ReadInt64LittleEndian(byte[] buf, int off)
    {
        // lo is cast through uint to avoid sign extension, as in the big-endian version.
        ulong lo = (uint)ReadInt32LittleEndian(buf, off);
        ulong hi = (ulong)ReadInt32LittleEndian(buf, off + 4);
        return (long)((hi << 32) | lo);
    }

    public static long ReadInt64LittleEndian(byte[] buf)
    {
        return ReadInt64LittleEndian(buf, 0);
    }

    public static int ReadByte(byte[] buf, int off)
    {
        return (int)buf[off];
    }

    public static int ReadByte(byte[] buf)
    {
        return ReadByte(buf, 0);
    }

    public static int SpreadByteToInt(int i)
    {
        // Copies a 0..255 value into all four bytes, e.g. 0xAB gives 0xABABABAB (a negative int);
        // larger inputs carry into neighbouring bytes.
        return i * 0x01010101;
    }

    public static int LookupShortTable(bool pixelSigned, byte pixelData)
    {
        // For signed pixels the lookup runs from the other end of the table, so pixelData 0 reads
        // entry 255; the index stays within 0..255 either way.
        return pixelSigned ? CodeTables2.ctek[255 - pixelData] : CodeTables2.ctek[pixelData];
    }
}
