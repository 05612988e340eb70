/*
 * Extends BinaryReader to decode geometry stored as signed 16-bit values. It reads counted arrays,
 * fixed-width zero-terminated strings, points, sizes, rectangles, colour triples and nested point
 * lists. Each method advances the stream by exactly the bytes it consumes, so calls must follow
 * the record layout in order. Counted forms read an unsigned 16-bit count first and then delegate
 * to the fixed-count overload.
 */
using System.Drawing;
using System.IO;
using System.Text;

internal sealed partial class GeometryReader2 : BinaryReader
   {
      internal int[] ReadInt16Array()
      {
         // The count is unsigned, allowing up to 65535 entries; each entry is sign-extended to
         // int.
         ushort count = this.ReadUInt16();
         return ReadInt16Array((int)count);
      }

      internal int[] ReadInt16Array(int count)
      {
         int[] array = new int[count];
         for (int i = 0; i < count; i++)
         {
            array[i] = (int)this.ReadInt16();
         }
         return array;
      }

      /// <summary>
      /// Always consumes count bytes but decodes only up to the first zero byte. If fewer than
      /// count bytes remain, the loop stops at the end of the shorter array.
      /// </summary>
      internal string ReadString(int count, Encoding encoding)
      {
         byte[] array = this.ReadBytes(count);
         int length = 0;
         while (length < array.Length && array[length] != 0)
         {
            length++;
         }
         return encoding.GetString(array, 0, length);
      }

      /// <summary>
      /// The first short read becomes Y and the second becomes X, which is the reverse of the
      /// x-then-y order used by ReadPointArray. ReadPoint and ReadSizeF follow the same swapped
      /// order.
      /// </summary>
      internal PointF ReadPointF()
      {
         short value = this.ReadInt16();
         short value2 = this.ReadInt16();
         return new PointF(value2, value);
      }

      internal Point ReadPoint()
      {
         short value = this.ReadInt16();
         short value2 = this.ReadInt16();
         return new Point(value2, value);
      }

      internal SizeF ReadSizeF()
      {
         short value = this.ReadInt16();
         short value2 = this.ReadInt16();
         return new SizeF(value2, value);
      }

      internal RectangleF ReadRectangleLtrb()
      {
         int[] array = this.ReadInt16Array(4);
         return RectangleF.FromLTRB(array[0], array[1], array[2], array[3]);
      }

      /// <summary>
      /// The stream holds bottom, right, top, left. Example: shorts 50, 40, 10, 5 give left 5, top
      /// 10, right 40, bottom 50.
      /// </summary>
      internal RectangleF ReadRectangleReversed()
      {
         int[] array = this.ReadInt16Array(4);
         return RectangleF.FromLTRB(array[3], array[2], array[1], array[0]);
      }

      /// <summary>
      /// The stream holds height, width, y, x. Example: shorts 10, 20, 5, 7 give x 7, y 5, width
      /// 20, height 10.
      /// </summary>
      internal RectangleF ReadRectangle()
      {
         int[] array = this.ReadInt16Array(4);
         return new RectangleF(array[3], array[2], array[1], array[0]);
      }

      internal ColorValue9 ReadColorTriple()
      {
         byte first = base.ReadByte();
         byte second = base.ReadByte();
         byte third = base.ReadByte();
         // The fourth byte is read only to advance the stream and is discarded.
         base.ReadByte();
         return new ColorValue9(first, second, third);
      }

      internal PointF[] ReadPointArray()
      {
         ushort count = this.ReadUInt16();
         return ReadPointArray((int)count);
      }

      internal PointF[] ReadPointArray(int count)
      {
         PointF[] array = new PointF[count];
         for (int i = 0; i < count; i++)
         {
            int x = (int)this.ReadInt16();
            int y = (int)this.ReadInt16();
            array[i] = new PointF(x, y);
         }
         return array;
      }

      /// <summary>
      /// The layout is a count, then that many list lengths, then the points of each list in turn.
      /// Example: count 2 with lengths 3 and 1 consumes 2 + 4 + 16 = 22 bytes.
      /// </summary>
      internal PointF[][] ReadPointArrays()
      {
         ushort count = this.ReadUInt16();
         PointF[][] array = new PointF[(int)count][];
         int[] array2 = this.ReadInt16Array((int)count);
         for (int i = 0; i < (int)count; i++)
         {
            array[i] = this.ReadPointArray(array2[i]);
         }
         return array;
      }
   }
