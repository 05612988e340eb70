/*
 * Extends BinaryReader with readers for records built from 16-bit integers: count-prefixed arrays,
 * fixed-width zero-terminated strings, points, sizes, rectangles in three layouts, and colors.
 * Prefixed counts are read as unsigned 16-bit values, and an explicit negative count raises
 * InvalidDataException.
 */
using System;
using Aspose.Diagram;

sealed class BinaryShapeReader : System.IO.BinaryReader
{
    internal BinaryShapeReader(System.IO.Stream stream) : base(stream)
    {
    }

    /// <summary>
    /// Reads a count-prefixed array of Int16 values.
    /// </summary>
    /// <returns></returns>
    internal int[] ReadInt16Array() 
    {
        // The count is unsigned, so it ranges from 0 to 65535; each element is then read as a
        // signed Int16 and widened to int.
        ushort num = ReadUInt16();
        return ReadInt16Array((int)num);
    }

    internal int[] ReadInt16Array(int count)
    {
        // Only a negative count is rejected here; a count larger than the remaining data ends in
        // EndOfStreamException from ReadInt16.
        if (count < 0)
        {
            throw new System.IO.InvalidDataException();
        }
        int[] numArray = new int[count];
        for (int i = 0; i < count; i++)
        {
            numArray[i] = ReadInt16();
        }
        return numArray;
    }

    internal String ReadFixedString(int length, System.Text.Encoding encoding)
    {
        // Up to length bytes are consumed, but only those before the first zero byte are decoded;
        // with length 8 and a zero at index 3, three bytes are decoded and five are skipped.
        byte[] buffer = ReadBytes(length);
        int i = 0;
        while (i < buffer.Length && buffer[i] != 0)
        {
            i++;
        }
        return encoding.GetString(buffer, 0, i);
    }

    internal System.Drawing.PointF ReadPointF()
    {
        Int16 int16 = ReadInt16();
        Int16 int16_0 = ReadInt16();
        // The first Int16 becomes Y and the second X, so stored values 5 then 7 give PointF(7, 5);
        // ReadPoint and ReadSizeF use the same order.
        return new System.Drawing.PointF((float)int16_0, (float)int16);
    }

    internal System.Drawing.Point ReadPoint()
    {
        Int16 int16 = ReadInt16();
        Int16 int16_0 = ReadInt16();
        return new System.Drawing.Point((int)int16_0, (int)int16);
    }

    internal System.Drawing.SizeF ReadSizeF()
    {
        Int16 int16 = ReadInt16();
        Int16 int16_0 = ReadInt16();
        return new System.Drawing.SizeF((float)int16_0, (float)int16);
    }

    internal System.Drawing.RectangleF ReadRectangleLTRB()
    {
        int[] numArray = ReadInt16Array(4);
        return System.Drawing.RectangleF.FromLTRB
            ((float)numArray[0], (float)numArray[1],
            (float)numArray[2], (float)numArray[3]);
    }

    internal System.Drawing.RectangleF ReadRectangleReversedLTRB()
    {
        int[] numArray = ReadInt16Array(4);
        // Stored order is bottom, right, top, left, so the array is passed to FromLTRB back to
        // front.
        return System.Drawing.RectangleF.FromLTRB
            ((float)numArray[3], (float)numArray[2],
             (float)numArray[1], (float)numArray[0]);
    }

    internal System.Drawing.RectangleF ReadRectangleReversed()
    {
        int[] numArray = ReadInt16Array(4);
        // Stored order is height, width, y, x, passed in reverse to the x, y, width, height
        // constructor.
        return new System.Drawing.RectangleF((float)numArray[3],
            (float)numArray[2], (float)numArray[1], (float)numArray[0]);
    }

    internal ArgbColor ReadColor()
    {
        int b = ReadByte();
        int g = ReadByte();
        int r = ReadByte();
        // Color bytes come in blue, green, red order, and the fourth byte is read and dropped.
        ReadByte();
        return new ArgbColor(b, g, r);
    }


    internal System.Drawing.PointF[] ReadPointArray()
    {
        ushort num = ReadUInt16();
        return ReadPointArray((int)num);
    }

    internal System.Drawing.PointF[] ReadPointArray(int count)
    {
        if (count < 0)
        {
            throw new System.IO.InvalidDataException();
        }
        System.Drawing.PointF[] pointFArray = new System.Drawing.PointF[count];
        for (int i = 0; i < count; i++)
        {
            // Unlike ReadPointF, here the first Int16 is X and the second Y.
            int first = ReadInt16();
            int second = ReadInt16();
            pointFArray[i] = new System.Drawing.PointF((float)first, (float)second);
        }
        return pointFArray;
    }

    internal System.Drawing.PointF[][] ReadPointArrays()
    {
        ushort num = ReadUInt16();
        System.Drawing.PointF[][] pointFArrayArray = new System.Drawing.PointF[(int)num][];
        // Layout is the array count, then one Int16 length per array, then each array's points in
        // turn; count 2 with lengths 3 and 1 reads 3 points, then 1.
        int[] numArray = ReadInt16Array((int)num);
        for (int i = 0; i < num; i++)
        {
            pointFArrayArray[i] = ReadPointArray(numArray[i]);
        }
        return pointFArrayArray;
    }
}
