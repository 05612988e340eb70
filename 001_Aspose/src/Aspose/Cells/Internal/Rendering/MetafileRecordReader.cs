/*
 * Extends BinaryReader with decoders for little-endian metafile record fields: points, sizes,
 * rectangles, colors, strings and counted arrays, all read from the current stream position.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace Aspose.Cells.Internal.Rendering
{
    class MetafileRecordReader : BinaryReader
    {
        internal MetafileRecordReader(Stream stream) : base(stream) { }

        internal int[] ReadIntArray()
        {
            ushort length = ReadUInt16();
            return ReadIntArray(length);
        }

        internal int[] ReadIntArray(int length)
        {
            var array = new int[length];
            for (int i = 0; i < length; i++)
                array[i] = ReadInt16();
            return array;
        }

        /// <summary>
        /// Reads at most maxLength bytes, stopping after the first zero byte, which is consumed but
        /// not kept. Example: maxLength 5 over 'A', 'B', 0 returns "AB" after reading three bytes.
        /// </summary>
        internal string ReadString(int maxLength, Encoding encoding)
        {
            var buffer = new byte[maxLength];
            int length;
            for (length = 0; length < maxLength; length++)
            {
                byte b = ReadByte();
                if (b == 0) break;
                buffer[length] = b;
            }
            return encoding.GetString(buffer, 0, length).Trim('\0');
        }

        internal PointF ReadPoint()
        {
            // Y is read before x here, while ReadPointArray reads x first.
            var y = ReadInt16();
            var x = ReadInt16();
            return new PointF(x, y);
        }

        internal SizeF ReadSize()
        {
            var height = ReadInt16();
            var width = ReadInt16();
            return new SizeF(width, height);
        }

        internal RectangleF ReadRectangle()
        {
            var pts = ReadIntArray(4);
            // The fields are read as bottom, right, top, left. Example: 10, 20, 0, 5 give left 5,
            // top 0, right 20, bottom 10.
            return RectangleF.FromLTRB(pts[3], pts[2], pts[1], pts[0]);
        }

        internal RectangleF ReadRectangleHWYX()
        {
            var pts = ReadIntArray(4);
            // The fields are read as height, width, y, x.
            return new RectangleF(pts[3], pts[2], pts[1], pts[0]);
        }

        internal Color ReadColor()
        {
            var r = ReadByte();
            var g = ReadByte();
            var b = ReadByte();
            ReadByte(); // Reserved
            // The three-component FromArgb gives a fully opaque color.
            return Color.FromArgb(r, g, b);
        }

        internal PointF[] ReadPointArray()
        {
            var length = ReadUInt16();
            return ReadPointArray(length);
        }

        internal PointF[] ReadPointArray(int length)
        {
            var array = new PointF[length];
            for (int i = 0; i < length; i++)
            {
                array[i].X = ReadInt16();
                array[i].Y = ReadInt16();
            }
            return array;
        }

        internal PointF[][] ReadPointArray2()
        {
            var count = ReadUInt16();
         
            var arrays = new PointF[count][];
            // Point counts for all polygons come first, then each polygon's points in order.
            var pointCounts = ReadIntArray(count);
           
            for (int i = 0; i < count; i++) arrays[i] = ReadPointArray(pointCounts[i]);
            
            return arrays;
        }
    }
}
