/*
 * Extends BinaryReader with readers for arrays, counted arrays, UTF-16 strings, points, sizes,
 * rectangles, colours, matrices and byte-sized LabelKind values. Every method consumes bytes from
 * the shared stream in sequence, so calls must follow the layout of the data. The Prefixed readers
 * first read an Int32 count. The jagged readers read a count, skip one Int32, then read all
 * lengths before any points. Coordinates are stored as Int32 or Int16 integers and converted to
 * float.
 */
using Aspose.Cells;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

internal class ExtendedBinaryInput : BinaryReader
{
    internal ExtendedBinaryInput(Stream stream) : base(stream) { }

    internal int[] ReadPrefixedInt32s() => ReadInt32s(ReadInt32());

    internal int[] ReadInt32s(int count)
    {
        int[] array = new int[count];
        for (int i = 0; i < count; i++)
        {
            array[i] = base.ReadInt32();
        }
        return array;
    }

    internal int[] ReadInt16s(int count)
    {
        int[] array = new int[count];
        for (int i = 0; i < count; i++)
        {
            array[i] = base.ReadInt16();
        }
        return array;
    }

    internal float[] ReadPrefixedSingles() => ReadSingles(ReadInt32());

    internal float[] ReadSingles(int count)
    {
        float[] array = new float[count];
        for (int i = 0; i < count; i++)
        {
            array[i] = base.ReadSingle();
        }
        return array;
    }

    /// <summary>
    /// length counts UTF-16 code units, so 4 reads 8 bytes; NUL characters are trimmed from both
    /// ends.
    /// </summary>
    internal string ReadUnicodeString(int length)
    {
        int byteCount = length * 2;
        return Encoding.Unicode.GetString(ReadBytes(byteCount), 0, byteCount).Trim('\0');
    }

    internal PointF ReadPointF()
    {
        int X = base.ReadInt32();
        return new PointF(X, base.ReadInt32());
    }

    internal SizeF ReadSizeF()
    {
        int width = base.ReadInt32();
        return new SizeF(width, base.ReadInt32());
    }

    /// <summary>
    /// The four integers are left, top, right and bottom, not a width and height.
    /// </summary>
    internal RectangleF ReadRectangleF()
    {
        int[] array = ReadInt32s(4);
        return RectangleF.FromLTRB(array[0], array[1], array[2], array[3]);
    }

    /// <summary>
    /// Reads four bytes as red, green, blue and one skipped byte; alpha is always 255.
    /// </summary>
    internal Color ReadColorRgb()
    {
        byte red = base.ReadByte();
        byte green = base.ReadByte();
        byte blue = base.ReadByte();
        base.ReadByte();
        return Color.FromArgb(255, red, green, blue);
    }

    internal PointF[] ReadPrefixedPoints() => ReadPointFs(ReadInt32());

    internal PointF[] ReadPointFs(int count)
    {
        PointF[] array = new PointF[count];
        for (int i = 0; i < count; i++)
        {
            array[i].X = base.ReadInt32();
            array[i].Y = base.ReadInt32();
        }
        return array;
    }

    internal PointF[] ReadPrefixedInt16Points() => ReadInt16PointFs(ReadInt32());

    internal PointF[] ReadInt16PointFs(int count)
    {
        PointF[] array = new PointF[count];
        for (int i = 0; i < count; i++)
        {
            array[i].X = base.ReadInt16();
            array[i].Y = base.ReadInt16();
        }
        return array;
    }

    /// <summary>
    /// Example: count 2 with lengths 3 and 4 reads two header Int32s and two lengths. It then reads
    /// 3 and 4 points of two Int32s each, 18 Int32s in all.
    /// </summary>
    internal PointF[][] ReadPointFJagged()
    {
        int count = base.ReadInt32();
        base.ReadInt32();
        PointF[][] array = new PointF[count][];
        int[] lengths = ReadInt32s(count);
        for (int i = 0; i < count; i++)
        {
            array[i] = ReadPointFs(lengths[i]);
        }
        return array;
    }

    internal PointF[][] ReadInt16PointFJagged()
    {
        int count = base.ReadInt32();
        base.ReadInt32();
        PointF[][] array = new PointF[count][];
        int[] lengths = ReadInt32s(count);
        for (int i = 0; i < count; i++)
        {
            array[i] = ReadInt16PointFs(lengths[i]);
        }
        return array;
    }

    /// <summary>
    /// C# evaluates arguments left to right, so the six floats fill the matrix elements in stream
    /// order.
    /// </summary>
    internal Matrix ReadMatrix() => new Matrix(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle());

    internal LabelKind[] ReadEnumBytes(int count)
    {
        LabelKind[] array = new LabelKind[count];
        for (int i = 0; i < count; i++)
        {
            array[i] = (LabelKind)base.ReadByte();
        }
        return array;
    }
}
