/*
 * Extends BinaryReader with readers for counted arrays, UTF-16 strings, colors, points, rectangles
 * and matrices. Every array reader first calls CheckCount, which rejects negative counts and, on
 * seekable streams, counts larger than the bytes left, before it allocates. The Prefixed and
 * Jagged variants read their own Int32 counts and then delegate to the fixed-count readers.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;

class ExtendedBinaryReader2 : BinaryReader
{
	internal ExtendedBinaryReader2(Stream input)
		: base(input)
	{
	}

	internal int[] ReadPrefixedInt32Array()
	{
		int count = ReadInt32();
		return ReadInt32Array(count);
	}

	/// <summary>
	/// Multiplies as long so a large count cannot overflow the comparison. Example: count 10 with
	/// elementSize 4 needs 40 bytes left. Non-seekable streams skip the size test and fail later,
	/// while reading.
	/// </summary>
	private void CheckCount(int count, int elementSize)
	{
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException("count");
		}
		Stream stream = BaseStream;
		if (stream.CanSeek && (long) count * elementSize > stream.Length - stream.Position)
		{
			throw new EndOfStreamException();
		}
	}

	internal int[] ReadInt32Array(int count)
	{
		CheckCount(count, 4);
		int[] array = new int[count];
		for (int i = 0; i < count; i++)
		{
			array[i] = ReadInt32();
		}
		return array;
	}

	internal int[] ReadInt16Array(int count)
	{
		CheckCount(count, 2);
		int[] array = new int[count];
		for (int i = 0; i < count; i++)
		{
			array[i] = ReadInt16();
		}
		return array;
	}

	internal float[] ReadPrefixedSingleArray()
	{
		int count = ReadInt32();
		return ReadSingleArray(count);
	}

	internal float[] ReadSingleArray(int count)
	{
		CheckCount(count, 4);
		float[] array = new float[count];
		for (int i = 0; i < count; i++)
		{
			array[i] = ReadSingle();
		}
		return array;
	}

	/// <summary>
	/// The argument counts characters, not bytes: 5 reads 10 bytes. Leading and trailing NUL
	/// characters are trimmed and inner ones are kept.
	/// </summary>
	internal string ReadUnicodeString(int bytes)
	{
		CheckCount(bytes, 2);
		int num = bytes << 1;
		byte[] array = ReadBytes(num);
		string text = Encoding.Unicode.GetString(array, 0, num);
		return text.Trim('\0');
	}

	internal string ReadUnicodeStringSanitized(int bytes)
	{
		CheckCount(bytes, 2);
		int num = bytes << 1;
		byte[] array = ReadBytes(num);
		if (num >= 2)
		{
			// Visits the odd index of each little-endian UTF-16 pair, which is its high byte, and
			// zeroes it when it equals 240, before decoding.
			for (int i = 1; i < num; i += 2)
			{
				if (array[i] == 240)
				{
					array[i] = 0;
				}
			}
		}
		string text = Encoding.Unicode.GetString(array, 0, num);
		return text.Trim('\0');
	}

	/// <summary>
	/// Coordinates are stored as Int32 and widened to float.
	/// </summary>
	internal PointF ReadPointF()
	{
		int x = ReadInt32();
		int y = ReadInt32();
		return new PointF((float) x, (float) y);
	}

	internal SizeF ReadSizeF()
	{
		int width = ReadInt32();
		int height = ReadInt32();
		return new SizeF((float) width, (float) height);
	}

	internal RectangleF ReadRectangleF()
	{
		int[] array = ReadInt32Array(4);
		// The four values are left, top, right and bottom, not x, y, width and height.
		return RectangleF.FromLTRB((float) array[0], (float) array[1], (float) array[2], (float) array[3]);
	}

	internal Color ReadColorRgb()
	{
		byte red = ReadByte();
		byte green = ReadByte();
		byte blue = ReadByte();
		// The fourth byte is read and dropped, and alpha is always 255.
		ReadByte();
		return Color.FromArgb(255, (int) red, (int) green, (int) blue);
	}

	/// <summary>
	/// Bytes are stored in B, G, R, A order.
	/// </summary>
	internal Color ReadColorArgb()
	{
		byte b = ReadByte();
		byte g = ReadByte();
		byte r = ReadByte();
		byte a = ReadByte();
		return Color.FromArgb((int) a, (int) r, (int) g, (int) b);
	}

	internal PointF[] ReadPointFArray()
	{
		int count = ReadInt32();
		return ReadPointFArrayOfCount(count);
	}

	internal PointF[] ReadPointFArrayOfCount(int count)
	{
		CheckCount(count, 8);
		PointF[] array = new PointF[count];
		for (int i = 0; i < count; i++)
		{
			array[i].X = (float) ReadInt32();
			array[i].Y = (float) ReadInt32();
		}
		return array;
	}

	internal PointF[] ReadPrefixedInt16PointFArray()
	{
		int count = ReadInt32();
		return ReadInt16PointFArrayOfCount(count);
	}

	internal PointF[] ReadInt16PointFArrayOfCount(int count)
	{
		CheckCount(count, 4);
		PointF[] array = new PointF[count];
		for (int i = 0; i < count; i++)
		{
			array[i].X = (float) ReadInt16();
			array[i].Y = (float) ReadInt16();
		}
		return array;
	}

	/// <summary>
	/// Layout: the row count, one Int32 that is read and discarded, the per-row point counts, then
	/// each row's Int32 pairs. Example: 2, x, 3, 1 is followed by three points and then one point.
	/// </summary>
	internal PointF[][] ReadPointFJaggedArray()
	{
		int num = ReadInt32();
		ReadInt32();
		CheckCount(num, 4);
		PointF[][] array = new PointF[num][];
		int[] array2 = ReadInt32Array(num);
		for (int i = 0; i < num; i++)
		{
			array[i] = ReadPointFArrayOfCount(array2[i]);
		}
		return array;
	}

	internal PointF[][] ReadInt16PointFJaggedArray()
	{
		int num = ReadInt32();
		ReadInt32();
		CheckCount(num, 4);
		PointF[][] array = new PointF[num][];
		int[] array2 = ReadInt32Array(num);
		for (int i = 0; i < num; i++)
		{
			array[i] = ReadInt16PointFArrayOfCount(array2[i]);
		}
		return array;
	}

	internal Matrix ReadMatrix()
	{
		// Six floats in Matrix constructor order: m11, m12, m21, m22, dx, dy.
		float num = ReadSingle();
		float single2 = ReadSingle();
		float num2 = ReadSingle();
		float single4 = ReadSingle();
		float num3 = ReadSingle();
		float single6 = ReadSingle();
		return new Matrix(num, single2, num2, single4, num3, single6);
	}

	internal ElementKind[] ReadByteEnumArray(int count)
	{
		CheckCount(count, 1);
		ElementKind[] array = new ElementKind[count];
		for (int i = 0; i < count; i++)
		{
			array[i] = (ElementKind) ReadByte();
		}
		return array;
	}
}
