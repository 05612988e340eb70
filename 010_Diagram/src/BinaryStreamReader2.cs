/*
 * Extends BinaryReader with readers for little-endian records: counted arrays of 32-bit and 16-bit
 * integers, floats, points and byte-sized azb values, fixed-length UTF-16 strings, and single
 * points, sizes, rectangles, colours and six-float matrices. Integer coordinates are read and
 * widened into the float-based System.Drawing types. The parameterless overloads first read an
 * Int32 count and then pass it to the counted overload. Every counted reader calls EnsureAvailable
 * before allocating. On a seekable stream, a corrupt count larger than the bytes left throws
 * EndOfStreamException instead of allocating a huge array.
 */
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class BinaryStreamReader2 : BinaryReader
{
	internal BinaryStreamReader2(Stream stream)
		: base(stream)
	{
	}

	internal int[] ReadInt32Array()
	{
		int num = ReadInt32();
		return ReadInt32Array(num);
	}

	internal int[] ReadInt32Array(int count)
	{
		// Each int takes 4 bytes. For example, a count of 1,000,000 with 100 bytes left throws
		// before allocation. A negative count passes the check, but the array allocation then
		// throws OverflowException.
		EnsureAvailable(count, 4);
		int[] array = new int[count];
		for (int i = 0; i < count; i++)
		{
			array[i] = ReadInt32();
		}
		return array;
	}

	internal int[] ReadInt16Array(int count)
	{
		EnsureAvailable(count, 2);
		int[] array = new int[count];
		for (int i = 0; i < count; i++)
		{
			array[i] = ReadInt16();
		}
		return array;
	}

	internal float[] ReadSingleArray()
	{
		int num = ReadInt32();
		return ReadSingleArray(num);
	}

	internal float[] ReadSingleArray(int count)
	{
		EnsureAvailable(count, 4);
		float[] array = new float[count];
		for (int i = 0; i < count; i++)
		{
			array[i] = ReadSingle();
		}
		return array;
	}

	/// <summary>
	/// Reads exactly length * 2 bytes, then decodes only up to the first zero code unit. For
	/// example, length 4 with bytes 41 00 42 00 00 00 00 00 returns "AB". The stream still advances
	/// by all 8 bytes.
	/// </summary>
	internal string ReadUnicodeString(int length)
	{
		EnsureAvailable(length, 2);
		int num = length * 2;
		byte[] array = ReadBytes(num);
		int num2;
		// Steps in 2-byte units, so only an aligned pair of zero bytes ends the string. Without
		// one, the whole buffer is decoded.
		for (num2 = 0; num2 + 1 < array.Length; num2 += 2)
		{
			if (array[num2] == 0 && array[num2 + 1] == 0)
			{
				break;
			}
		}
		return Encoding.Unicode.GetString(array, 0, num2);
	}

	internal PointF ReadPointF()
	{
		int num = ReadInt32();
		int num2 = ReadInt32();
		return new PointF(num, num2);
	}

	internal SizeF ReadSizeF()
	{
		int num = ReadInt32();
		int num2 = ReadInt32();
		return new SizeF(num, num2);
	}

	internal RectangleF ReadRectangleF()
	{
		int num = ReadInt32();
		int num2 = ReadInt32();
		int num3 = ReadInt32();
		int num4 = ReadInt32();
		// The four values are left, top, right and bottom, not a size. For example, 10, 20, 30, 50
		// gives width 20 and height 30.
		return RectangleF.FromLTRB(num, num2, num3, num4);
	}

	/// <summary>
	/// Consumes four bytes per colour. The first three go to ArgbColor in stream order and the
	/// fourth is discarded.
	/// </summary>
	internal ArgbColor ReadRgb()
	{
		int a = ReadByte();
		int r = ReadByte();
		int g = ReadByte();
		ReadByte();
		return new ArgbColor(a, r, g);
	}

	internal PointF[] ReadPointFArray()
	{
		int num = ReadInt32();
		return ReadPointFArray(num);
	}

	internal PointF[] ReadPointFArray(int count)
	{
		EnsureAvailable(count, 8);
		PointF[] array = new PointF[count];
		for (int i = 0; i < count; i++)
		{
			int num = ReadInt32();
			int num2 = ReadInt32();
			ref PointF reference = ref array[i];
			reference = new PointF(num, num2);
		}
		return array;
	}

	internal PointF[] ReadShortPointFArray()
	{
		int num = ReadInt32();
		return ReadShortPointFArray(num);
	}

	internal PointF[] ReadShortPointFArray(int count)
	{
		// Each short point is two Int16 values, so 4 bytes per element are checked.
		EnsureAvailable(count, 4);
		PointF[] array = new PointF[count];
		for (int i = 0; i < count; i++)
		{
			int num = ReadInt16();
			int num2 = ReadInt16();
			ref PointF reference = ref array[i];
			reference = new PointF(num, num2);
		}
		return array;
	}

	/// <summary>
	/// Layout: outer count, one ignored Int32, then every row's point count, then the rows' points
	/// back to back. Row counts must all precede the point data.
	/// </summary>
	internal PointF[][] ReadPointFJaggedArray()
	{
		int num = ReadInt32();
		ReadInt32();
		EnsureAvailable(num, 4);
		PointF[][] array = new PointF[num][];
		int[] array2 = ReadInt32Array(num);
		for (int i = 0; i < num; i++)
		{
			array[i] = ReadPointFArray(array2[i]);
		}
		return array;
	}

	internal PointF[][] ReadShortPointFJaggedArray()
	{
		int num = ReadInt32();
		ReadInt32();
		EnsureAvailable(num, 4);
		PointF[][] array = new PointF[num][];
		int[] array2 = ReadInt32Array(num);
		for (int i = 0; i < num; i++)
		{
			array[i] = ReadShortPointFArray(array2[i]);
		}
		return array;
	}

	internal TransformMatrix ReadMatrix()
	{
		float elements = ReadSingle();
		float elements2 = ReadSingle();
		float elements3 = ReadSingle();
		float elements4 = ReadSingle();
		float elements5 = ReadSingle();
		float elements6 = ReadSingle();
		return new TransformMatrix(elements, elements2, elements3, elements4, elements5, elements6);
	}

	internal azb[] ReadByteEnumArray(int count)
	{
		EnsureAvailable(count, 1);
		azb[] array = new azb[count];
		for (int i = 0; i < count; i++)
		{
			array[i] = (azb)ReadByte();
		}
		return array;
	}

	/// <summary>
	/// Checks only positive counts on seekable streams. On other streams, a short read surfaces as
	/// the base reader's EndOfStreamException partway through the loop.
	/// </summary>
	private void EnsureAvailable(int count, int elementSize)
	{
		Stream stream = BaseStream;
		// The product is computed as long so that large counts cannot overflow. For example,
		// 600,000,000 × 4 = 2.4 billion, which exceeds int.MaxValue.
		if (count > 0 && stream.CanSeek && (long)count * elementSize > stream.Length - stream.Position)
		{
			throw new EndOfStreamException();
		}
	}
}
