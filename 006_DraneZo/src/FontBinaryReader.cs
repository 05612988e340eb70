/*
 * Extends BinaryReader with typed readers for arrays, UTF-16 strings, geometry, colors and
 * transforms. Each count-prefixed overload reads an Int32 count and hands it to its explicit-count
 * twin. Before allocating, EnsureAvailable compares count times element size with the bytes left,
 * but only on seekable streams. Unseekable streams skip that check and fail during the reads
 * themselves. Coordinates are stored as Int32 or Int16 values and widened to float. Nested point
 * arrays read a table of lengths first and then each polygon in turn.
 */
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class FontBinaryReader : BinaryReader
{
    internal FontBinaryReader(Stream input)
        : base(input)
    {
    }

    internal int[] ReadInt32Array()
    {
        int count = base.ReadInt32();
        return ReadInt32Array(count);
    }

    private void EnsureAvailable(int count, int elementSize)
    {
        Stream stream = base.BaseStream;
        // The product is taken as long so large counts cannot overflow: 600,000,000 Int32 values
        // need 2,400,000,000 bytes, which is beyond int.MaxValue. A negative count passes this
        // test and then fails when the array is allocated.
        if (stream.CanSeek && (long)count * elementSize > stream.Length - stream.Position)
        {
            throw new EndOfStreamException();
        }
    }

    internal int[] ReadInt32Array(int count)
    {
        EnsureAvailable(count, 4);
        int[] values = new int[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = base.ReadInt32();
        }
        return values;
    }

    internal int[] ReadInt16Array(int count)
    {
        EnsureAvailable(count, 2);
        int[] values = new int[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = base.ReadInt16();
        }
        return values;
    }

    internal float[] ReadSingleArray()
    {
        int count = base.ReadInt32();
        return ReadSingleArray(count);
    }

    internal float[] ReadSingleArray(int count)
    {
        EnsureAvailable(count, 4);
        float[] values = new float[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = base.ReadSingle();
        }
        return values;
    }

    internal string ReadUnicodeString(int length)
    {
        // Length counts UTF-16 code units, so length 4 reads 8 bytes. For bytes 41 00 42 00 00 00
        // 00 00 the scan stops at 4 and returns "AB". With no terminator, the whole even-length
        // prefix of what was read is decoded.
        int byteCount = length * 2;
        byte[] bytes = base.ReadBytes(byteCount);
        int end = 0;
        for (; end + 1 < bytes.Length; end += 2)
        {
            if (bytes[end] == 0 && bytes[end + 1] == 0)
            {
                break;
            }
        }
        return Encoding.Unicode.GetString(bytes, 0, end);
    }

    internal PointF ReadPointF()
    {
        int x = base.ReadInt32();
        int y = base.ReadInt32();
        // Coordinates are stored as whole Int32 values and converted to float.
        return new PointF(x, y);
    }

    internal SizeF ReadSizeF()
    {
        int width = base.ReadInt32();
        int height = base.ReadInt32();
        return new SizeF(width, height);
    }

    internal RectangleF ReadRectangleF()
    {
        float left = ReadInt32();
        float top = ReadInt32();
        float right = ReadInt32();
        float bottom = ReadInt32();
        // The values are edges, not a size: left 10, top 20, right 110 and bottom 70 give a 100 by
        // 50 rectangle.
        return RectangleF.FromLTRB(left, top, right, bottom);
    }

    internal ColorValue9 ReadColor()
    {
        byte red = base.ReadByte();
        byte green = base.ReadByte();
        byte blue = base.ReadByte();
        // The fourth byte is read and thrown away, so each color takes four bytes.
        base.ReadByte();
        return new ColorValue9(red, green, blue);
    }

    internal PointF[] ReadPointFArray()
    {
        int count = base.ReadInt32();
        return ReadPointFArray(count);
    }

    internal PointF[] ReadPointFArray(int count)
    {
        EnsureAvailable(count, 8);
        PointF[] points = new PointF[count];
        for (int i = 0; i < count; i++)
        {
            int x = base.ReadInt32();
            int y = base.ReadInt32();
            points[i] = new PointF(x, y);
        }
        return points;
    }

    internal PointF[] ReadShortPointFArray()
    {
        int count = base.ReadInt32();
        return ReadShortPointFArray(count);
    }

    internal PointF[] ReadShortPointFArray(int count)
    {
        // Each point is two Int16 values, which is four bytes per element.
        EnsureAvailable(count, 4);
        PointF[] points = new PointF[count];
        for (int i = 0; i < count; i++)
        {
            int x = base.ReadInt16();
            int y = base.ReadInt16();
            points[i] = new PointF(x, y);
        }
        return points;
    }

    internal PointF[][] ReadPointFJaggedArray()
    {
        int count = base.ReadInt32();
        // A second Int32 after the count is skipped. Next come count lengths, then each polygon's
        // points in order.
        base.ReadInt32();
        // This checks only that the lengths table fits; each polygon's points are checked again
        // inside ReadPointFArray.
        EnsureAvailable(count, 4);
        PointF[][] polygons = new PointF[count][];
        int[] lengths = ReadInt32Array(count);
        for (int i = 0; i < count; i++)
        {
            polygons[i] = ReadPointFArray(lengths[i]);
        }
        return polygons;
    }

    internal PointF[][] ReadShortPointFJaggedArray()
    {
        int count = base.ReadInt32();
        // Same layout as ReadPointFJaggedArray, but with Int16 coordinates.
        base.ReadInt32();
        EnsureAvailable(count, 4);
        PointF[][] polygons = new PointF[count][];
        int[] lengths = ReadInt32Array(count);
        for (int i = 0; i < count; i++)
        {
            polygons[i] = ReadShortPointFArray(lengths[i]);
        }
        return polygons;
    }

    internal TransformMatrix4 ReadTransform()
    {
        // Six Singles in the order m11, m12, m21, m22, dx, dy, which is 24 bytes in all.
        float m11 = ReadSingle();
        float m12 = ReadSingle();
        float m21 = ReadSingle();
        float m22 = ReadSingle();
        float dx = ReadSingle();
        float dy = ReadSingle();
        return new TransformMatrix4(m11, m12, m21, m22, dx, dy);
    }

    internal PointKind[] ReadEnumArray(int count)
    {
        EnsureAvailable(count, 1);
        PointKind[] values = new PointKind[count];
        for (int i = 0; i < count; i++)
        {
            // Each byte is cast straight to PointKind, so values with no named member are kept as
            // they are.
            values[i] = (PointKind)base.ReadByte();
        }
        return values;
    }
}
