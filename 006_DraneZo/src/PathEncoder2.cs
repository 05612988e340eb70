/*
 * Writes values to a stream through a BinaryWriter, mixing whole-byte writes with a bit packer
 * that fills bitBuffer from its top bit down. The packed byte is written when all eight bits are
 * used or when a flush is requested. Signed and fixed-point fields get a width from BitsRequired,
 * which is written first in a 5-bit prefix. Byte-level methods such as WriteInt32 and WriteCString
 * go straight to the writer and skip pending bits, so a bit sequence must be flushed before they
 * are used.
 */
using System;
using System.IO;
using System.Text;
internal sealed class PathEncoder2
{
    public PathEncoder2(Stream stream)
    {
        writer = new BinaryWriter(stream);
    }

    public void WriteByte(int value)
    {
        writer.Write((byte)value);
    }
    public void WriteBytes(byte[] bytes)
    {
        writer.Write(bytes);
    }
    public void WriteInt16(int value)
    {
        writer.Write((short) ((ushort) value));
    }
    public void WriteInt32(int value)
    {
        writer.Write(value);
    }
    public void WriteSingle(double value)
    {
        WriteInt32(UnitConverter2.cgda(value));
    }
    public void WriteFlag(bool value, bool flush)
    {
        // bitCount is raised before shifting, so the first flag in a byte sets 0x80 and the eighth
        // sets 0x01.
        bitCount++;
        if (value)
        {
            bitBuffer |= (byte) (((int) 1) << ((8 - bitCount) & 0x1f));
        }
        FlushIfNeeded(flush);
    }
    public void WriteSignedBits(int value, int bits, bool flush)
    {
        WriteFlag(value < 0, false);
        if (bits > 1)
        {
            // A negative value keeps only its low bits-1 two's-complement bits. For -3 with bits
            // 4, the mask is 0xffffffff >> 29 = 7 and the result is 5, so 1 then 101 is written,
            // which is 1101.
            long magnitude = (value < 0) ? ((0xffffffffL + value + 1L) & (0xffffffffL >> (0x20 - bits + 1))) : Math.Abs(value);
            WriteUnsignedBits((int) magnitude, bits - 1, flush);
        }
    }
    public void WriteUnsignedBits(int value, int bits, bool flush)
    {
        byte[] buffer;
        // For bits 12, two bytes are needed, firstBits is 8 + 12 - 16 = 4 and last is 1. So 4 bits
        // of buffer[1] are written before 8 bits of buffer[0], and bits 0 writes nothing.
        int partial = !((bits % 8) > 0) ? 0 : 1;
        int firstBits = 8 + bits - ((bits / 8) + partial) * 8;
        byte[] bytes = new byte[4];
        buffer = bytes;
        StreamCopier.bepp(value, buffer, 0);
        int last = ((bits / 8) + partial) - 1;
        for (int i = last; i >= 0; i--)
        {
            if (i == last)
            {
                WriteBits(buffer[i], firstBits, false);
            }
            else
            {
                WriteBits(buffer[i], 8, false);
            }
        }
        FlushIfNeeded(flush);
    }
    public void WriteFixedPoint(double value, int bits, bool flush)
    {
        if (bits < 0x11)
        {
            throw new ArgumentException(StringTable5.Lookup(-844391107));
        }
        bool negative = value < 0.0;
        if (negative)
        {
            // A negative input is raised by 2^31 before the split and lowered again afterwards, so
            // the fraction is taken from a positive number.
            value = 2147483647 + value + 1.0;
        }
        int whole = (int) value;
        double fraction = value - whole;
        int fixedFraction = (int) (fraction * 65536.0);
        if (negative)
        {
            whole -= 0x7fffffff;
        }
        int wholeBits = bits - 0x10;
        WriteSignedBits(whole, wholeBits, false);
        WriteUnsignedBits(fixedFraction, 0x10, false);
        FlushIfNeeded(flush);
    }

    private void WriteBits(byte value, int bits, bool flush)
    {
        while (bits > 0)
        {
            int previous;
            // Places the low bits of value right after the bits already held, and any that do not
            // fit go out on the next pass. With bitCount 5 and the 6 bits 101011, the first pass
            // adds 101 and flushes, and the second leaves 011 at the top of a new byte.
            bitBuffer = (byte) (bitBuffer | ((value << ((8 - bits) & 0x1f)) >> (bitCount & 0x1f)));
            previous = bitCount;
            bitCount += (bits < (8 - bitCount)) ? bits : (8 - bitCount);
            bits -= bitCount - previous;
            FlushIfNeeded(false);
        }
        FlushIfNeeded(flush);
    }

    public void FlushBuffer()
    {
        if (bitCount != 0)
        {
            // The unused low bits of bitBuffer are already zero, so the partial byte is written as
            // it stands and the state is reset.
            if (bitCount != 8)
            {
                WriteUnsignedBits(0, ((8 - bitCount) - 1), false);
            }
            writer.Write(bitBuffer);
            bitBuffer = 0;
            bitCount = 0;
        }
    }

    private void FlushIfNeeded(bool force)
    {
        if (((force && (bitCount != 0)) || (bitCount == 8)))
        {
            FlushBuffer();
        }
    }

    public void WriteCString(string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        writer.Write(bytes);
        writer.Write((byte) 0);
    }

    public void WriteVersionTriple(ColorValue6 color)
    {
        writer.Write((byte) color.gpek());
        writer.Write((byte) color.gpel());
        writer.Write((byte) color.gpem());
    }
    public void WriteVersionAfter(ColorValue6 color)
    {
        WriteVersionTriple(color);
        writer.Write((byte) color.gpej());
    }
    public void WriteVersionBefore(ColorValue6 color)
    {
        writer.Write((byte) color.gpej());
        WriteVersionTriple(color);
    }
    public void WriteIntQuad(int first, int second, int third, int fourth)
    {
        int[] values = new int[] { first, second, third, fourth };
        int lengthLeft = BitsRequired(values);
        WriteUnsignedBits(lengthLeft, 5, false);
        WriteSignedBits(first, lengthLeft, false);
        WriteSignedBits(second, lengthLeft, false);
        WriteSignedBits(third, lengthLeft, false);
        WriteSignedBits(fourth, lengthLeft, true);
    }
    public void WriteLayoutSpec(TransformMatrix2 matrix)
    {
        // A flag with a value pair follows only when ceyr or ceyu is not 1, and likewise when ceys
        // or ceyt is not 0. The ceyv and ceyw pair is always written and ends with a flush.
        bool transformRequired = (matrix.ceyr() != 1f) || (matrix.ceyu() != 1f);
        bool rotated = (matrix.ceys() != 0f) || (matrix.ceyt() != 0f);
        WriteFlag(transformRequired, false);
        if (transformRequired)
        {
            WriteScalePair(matrix.ceyr(), matrix.ceyu());
        }
        WriteFlag(rotated, false);
        if (rotated)
        {
            WriteScalePair(matrix.ceys(), matrix.ceyt());
        }
        int intX = StreamCopier.beqr(matrix.ceyv());
        int intY = StreamCopier.beqr(matrix.ceyw());
        int[] values = new int[] { intX, intY };
        int lengthLeft = BitsRequired(values);
        WriteUnsignedBits(lengthLeft, 5, false);
        WriteSignedBits(intX, lengthLeft, false);
        WriteSignedBits(intY, lengthLeft, true);
    }
    private void WriteScalePair(float first, float second)
    {
        // A negative value is lowered by 1 before WriteFixedPoint splits it. For example, -1.25
        // becomes -2.25, which is stored as whole -2 and fraction 49152 (0.75), and those add back
        // up to -1.25.
        first = (first < 0f) ? (first - 1f) : first;
        second = (second < 0f) ? (second - 1f) : second;
        int firstWhole = (int) first;
        int secondWhole = (int) second;
        int[] values = new int[] { firstWhole, secondWhole };
        int lengthLeft = BitsRequired(values) + 0x10;
        WriteUnsignedBits(lengthLeft, 5, false);
        WriteFixedPoint(first, lengthLeft, false);
        WriteFixedPoint(second, lengthLeft, false);
    }
    public void WriteTypedValue(FieldKind kind, int length)
    {
        int header = 0;
        // The kind sits above the low six bits, which are all set, so kind 2 gives 0xBF.
        header |= ((int) kind) << 6;
        header |= 0x3f;
        WriteInt16((short) header);
        WriteInt32(length);
    }
    public static int BitsRequired(int[] values)
    {
        uint[] magnitudes = new uint[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            magnitudes[i] = (uint) Math.Abs(values[i]);
        }
        return (BitsRequired(magnitudes) + 1);
    }

    public static int BitsRequired(uint[] values)
    {
        uint max = values[0];
        for (int i = 0; i < values.Length; i++)
        {
            max = Math.Max(max, values[i]);
        }
        // Gives floor(log2 max) + 1, or 1 when max is zero. For {3, -5} that is 3, and the int
        // overload adds 1 for the sign, giving 4. An empty array throws on values[0], and Math.Abs
        // throws OverflowException for int.MinValue.
        return (((max == 0) ? 0 : ((int) Math.Log(max, 2.0))) + 1);
    }

    public BinaryWriter GetWriter()
    {
        return writer;
    }
    private byte bitBuffer;
    private int bitCount;
    private BinaryWriter writer;
}
