/*
 * Gives a bounded window over a byte buffer: big-endian integer reads, sub-windows, binary
 * searches over fixed-stride tables, and a cached 32-bit checksum. Each read converts a
 * window-relative offset with ToAbsolute, fetches from source, and throws if source returns a
 * negative byte. The checksum sums big-endian 32-bit words over the whole window, or over the
 * start/end pairs given to SetRanges. It is computed once under syncRoot and reused until
 * SetRanges clears checksumValid.
 */
using Aspose;
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using System.Resources;
using System.Security;

internal class ChecksummedBytes : BoundedReader
{
    /// <summary>
    /// Volatile so that the unlocked check in Checksum sees the flag only after ComputeChecksum has
    /// written checksumValue.
    /// </summary>
    private volatile bool checksumValid;
    private long checksumValue;
    private volatile int[] ranges;
    private object syncRoot = new object();
    protected ChecksummedBytes(ByteBufferBase a) : base(a)
    {

    }
    protected ChecksummedBytes(ChecksummedBytes a, int b) : base(a, b)
    {

    }
    protected ChecksummedBytes(ChecksummedBytes a, int b, int c) : base(a, b, c)
    {

    }
    public static ChecksummedBytes FromBytes(byte[] a)
    {
        ByteBufferBase b = new ByteArrayBuffer(a);
        return new ChecksummedBytes(b);
    }
    public override BoundedReader Window(int a, int b)
    {
        // Rejects a negative start or a span past GetMaxAvailable; for example, start 4 with
        // length 8 needs at least 12 bytes available.
        if (a < 0 || a + b > GetMaxAvailable())
        {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580473308));
        }
        ChecksummedBytes c = new ChecksummedBytes(this, a, b);
        return c;
    }
    public override BoundedReader Window(int a)
    {
        if (a < 0 || a > GetMaxAvailable())
        {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580473308));
        }
        ChecksummedBytes b = new ChecksummedBytes(this, a);
        return b;
    }
    public string Describe(int a)
    {
        System.Text.StringBuilder b = new System.Text.StringBuilder();
        b.Append(StringDecoder2.GetString(1580473203) + GetRemainingCapacity().ToString() + StringDecoder2.GetString(1580473230) + Checksum().ToString() + StringDecoder2.GetString(1580473218));
        b.Append(source.Dump(ToAbsolute(0), ClampToLimit(0, a)));
        return b.ToString();
    }
    public string Describe()
    {
        return Describe(0);
    }
    public long Checksum()
    {
        // The fast path skips the lock once the checksum is valid; ComputeChecksum checks the flag
        // again under the lock, so two callers that race sum only once.
        if (!checksumValid)
        {
            lock (syncRoot)
            {
                ComputeChecksum();
            }
        }
        return checksumValue;
    }
    private void ComputeChecksum()
    {
        if (checksumValid)
        {
            return;
        }
        long a = 0L;
        if (ranges == null)
        {
            a = SumRange(0, GetRemainingCapacity());
        }
        else
        {
            // Offsets are taken two at a time; with an odd count the last start runs to
            // GetRemainingCapacity, so ranges {0,8,20} sum 0 to 8 and then 20 to the end.
            for (int b = 0; b < ranges.Length; b += 2)
            {
                int c = ranges[b];
                int d = b == ranges.Length - 1 ? GetRemainingCapacity() : ranges[b + 1];
                a += SumRange(c, d);
            }
        }
        checksumValue = a & 4294967295L;
        checksumValid = true;
    }
    private long SumRange(int a, int b)
    {
        long c = 0L;
        int d = a;
        while (d <= b - 4)
        {
            c += ReadUInt32(d);
            d += 4;
        }
        // A tail of 1 to 3 bytes is read as the high bytes of a zero-padded word; summing 0 to 7
        // adds byte4<<24|byte5<<16|byte6<<8 after the word at 0.
        int e = b & -4;
        if (e < b)
        {
            int f = ReadByte(e);
            int g = e + 1 < b ? ReadByte(e + 1) : 0;
            int h = e + 2 < b ? ReadByte(e + 2) : 0;
            c += f << 24 | g << 16 | h << 8;
        }
        return c;
    }
    public void SetRanges(int[] a)
    {
        lock (syncRoot)
        {
            // Stores a copy, so later changes to the caller's array do not affect the sum; null or
            // empty goes back to summing the whole window, and either way the next Checksum
            // recomputes.
            if (a != null && a.Length != 0)
            {
                ranges = new int[a.Length];
                System.Array.Copy(a, ranges, a.Length);
            }
            else
            {
                ranges = null;
            }
            checksumValid = false;
        }
    }
    public int[] GetRanges()
    {
        // Hands out a copy, or an empty array when no ranges are set.
        if (ranges != null && ranges.Length != 0)
        {
            int[] a = new int[ranges.Length];
            System.Array.Copy(ranges, a, ranges.Length);
            return a;
        }
        return new int[0];
    }
    public int ReadByte(int a)
    {
        int b = source.ReadAt(ToAbsolute(a));
        // A negative value from ReadAt is raised as IndexOutOfRangeException with the requested
        // offset.
        if (b < 0)
        {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580473237) + string.Format(StringDecoder2.GetString(1580473118), a));
        }
        return b;
    }
    public int ReadSignedByte(int a)
    {
        int b = source.ReadAt(ToAbsolute(a));
        if (b < 0)
        {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580473237) + string.Format(StringDecoder2.GetString(1580473118), a));
        }
        // Shifting left 24 and then arithmetically right 24 sign-extends the byte, so 0xFF becomes
        // -1 and 0x7F stays 127.
        return b << 24 >> 24;
    }
    public int ReadBytes(int a, byte[] b, int c, int d)
    {
        return source.ReadAt(ToAbsolute(a), b, c, ClampToLimit(a, d));
    }
    public int ReadByteAt(int a)
    {
        return ReadByte(a);
    }
    public int ReadUInt16(int a)
    {
        return 65535 & (ReadByte(a) << 8 | ReadByte(a + 1));
    }
    public int ReadInt16(int a)
    {
        // The final <<16>>16 keeps the result in signed 16-bit range; bytes FF FE give -2.
        return (ReadSignedByte(a) << 8 | ReadByte(a + 1)) << 16 >> 16;
    }
    public int ReadUInt24(int a)
    {
        return 16777215 & (ReadByte(a) << 16 | ReadByte(a + 1) << 8 | ReadByte(a + 2));
    }
    public long ReadUInt32(int a)
    {
        // Bytes are read big-endian; the mask turns a negative int from a high top byte into its
        // unsigned value, so 80 00 00 01 gives 2147483649.
        return 4294967295L & (ReadByte(a) << 24 | ReadByte(a + 1) << 16 | ReadByte(a + 2) << 8 | ReadByte(a + 3));
    }
    public int ReadInt32Checked(int a)
    {
        long b = ReadUInt32(a);
        // Throws when bit 31 is set, so only values up to 2147483647 are returned.
        if ((b & 2147483648L) == 2147483648L)
        {
            throw new System.ArithmeticException(StringDecoder2.GetString(1580472924));
        }
        return (int)b;
    }
    public long ReadUInt32LittleEndian(int a)
    {
        return 4294967295L & (ReadByte(a) | ReadByte(a + 1) << 8 | ReadByte(a + 2) << 16 | ReadByte(a + 3) << 24);
    }
    public int ReadInt32(int a)
    {
        return ReadSignedByte(a) << 24 | ReadByte(a + 1) << 16 | ReadByte(a + 2) << 8 | ReadByte(a + 3);
    }
    public int ReadInt32Value(int a)
    {
        return ReadInt32(a);
    }
    public long ReadUInt64(int a)
    {
        return ReadUInt32(a) << 32 | ReadUInt32(a + 4);
    }
    public int ReadFloat(int a)
    {
        throw new System.NotSupportedException();
    }
    public int ReadShort(int a)
    {
        return ReadInt16(a);
    }
    public int ReadUInt16Value(int a)
    {
        return ReadUInt16(a);
    }
    public int WriteTo(System.IO.StreamWriter a)
    {
        return source.CopyTo(a, ToAbsolute(0), GetRemainingCapacity());
    }
    public int WriteTo(ByteBuffer2 a)
    {
        return source.CopyTo(a.ToAbsolute(0), a.source, ToAbsolute(0), GetRemainingCapacity());
    }
    /// <summary>
    /// Binary search over e records: record g has its lower bound at a+g*b and its upper bound at
    /// c+g*d, and the result is the record whose bounds contain f inclusively, or -1. With bounds
    /// [0,9],[10,19],[20,29] and f=15, the first probe is record 1, which is returned. The search
    /// relies on records that ascend and do not overlap.
    /// </summary>
    public int SearchUInt16Pairs(int a, int b, int c, int d, int e, int f)
    {
        int g = 0;
        int h = 0;
        int i = e;
        while (i != h)
        {
            g = (i + h) / 2;
            int j = ReadUInt16(a + g * b);
            if (f < j)
            {
                i = g;
            }
            else
            {
                int k = ReadUInt16(c + g * d);
                if (f <= k)
                {
                    return g;
                }
                h = g + 1;
            }
        }
        return -1;
    }
    /// <summary>
    /// Same search as SearchUInt16Pairs, but with 4-byte bounds read by ReadInt32Checked, which
    /// throws if a bound has bit 31 set.
    /// </summary>
    public int SearchInt32Pairs(int a, int b, int c, int d, int e, int f)
    {
        int g = 0;
        int h = 0;
        int i = e;
        while (i != h)
        {
            g = (i + h) / 2;
            int j = ReadInt32Checked(a + g * b);
            if (f < j)
            {
                i = g;
            }
            else
            {
                int k = ReadInt32Checked(c + g * d);
                if (f <= k)
                {
                    return g;
                }
                h = g + 1;
            }
        }
        return -1;
    }
    /// <summary>
    /// Exact-match binary search over c ascending 16-bit values placed b bytes apart starting at a;
    /// returns the matching index or -1.
    /// </summary>
    public int SearchUInt16(int a, int b, int c, int d)
    {
        int e = 0;
        int f = 0;
        int g = c;
        while (g != f)
        {
            e = (g + f) / 2;
            int h = ReadUInt16(a + e * b);
            if (d < h)
            {
                g = e;
            }
            else if (d > h)
            {
                f = e + 1;
            }
            else
            {
                return e;
            }
        }
        return -1;
    }
}
