/*
 * Extends a binary stream reader with methods that read drawing primitives: colours, points,
 * rectangles, arrays of points and rectangles, and affine matrices. Each call consumes bytes in a
 * fixed order. Boolean flags choose between 16-bit integer, packed 1–2 byte delta, or 32-bit float
 * encodings, so callers must pass the same flags the writer used.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class BinaryRecordReader : ExtendedBinaryInput
{
	internal BinaryRecordReader(Stream A_0)
		: base(A_0)
	{
	}

	internal Color ReadColor()
	{
		// Bytes arrive as blue, green, red, alpha, while FromArgb takes alpha, red, green, blue,
		// which is why the arguments are reversed.
		byte num = ReadByte();
		byte num2 = ReadByte();
		byte num3 = ReadByte();
		byte alpha = ReadByte();
		return Color.FromArgb(alpha, num3, num2, num);
	}

	internal RectangleF ReadRectangleF2()
	{
		float x = ReadSingle();
		float y = ReadSingle();
		float width = ReadSingle();
		float height = ReadSingle();
		return new RectangleF(x, y, width, height);
	}

	internal Rectangle ReadRectangle()
	{
		// Reads x, y, width and height as four signed 16-bit values, 8 bytes in all.
		short x = ReadInt16();
		int y = ReadInt16();
		int width = ReadInt16();
		int height = ReadInt16();
		return new Rectangle(x, y, width, height);
	}

	internal PointF ReadPointF2()
	{
		float x = ReadSingle();
		float y = ReadSingle();
		return new PointF(x, y);
	}

	internal Point ReadShortPoint()
	{
		short x = ReadInt16();
		int y = ReadInt16();
		return new Point(x, y);
	}

	internal Point ReadPackedPoint()
	{
		int x = ReadPackedValue();
		int y = ReadPackedValue();
		return new Point(x, y);
	}

	/// <summary>
	/// The top bit of the first byte flags a two-byte form. 0x81 0x02 gives (1 &lt;&lt; 8) + 2 =
	/// 258, while 0x05 alone gives 5. Values are signed: 7 bits in the one-byte form, 15 bits in the two-byte form.
	/// </summary>
	private int ReadPackedValue()
	{
		byte num = ReadByte();
		if ((((uint)num & 0x80u) >> 7) > 0)
		{
			byte b = ReadByte();
			return (((num & 0x7F) << 8) + (b & 0xFF)) << 17 >> 17;
		}
		return (num & 0x7F) << 25 >> 25;
	}

	/// <summary>
	/// True reads the 8-byte 16-bit form; false reads the 16-byte float form.
	/// </summary>
	internal RectangleF ReadRectangleSelect(bool A_0)
	{
		if (A_0)
		{
			Rectangle rectangle = ReadRectangle();
			return new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
		}
		return ReadRectangleF2();
	}

	/// <summary>
	/// A_0 (packed) takes precedence over A_1 (16-bit). In packed mode only the first point is
	/// absolute, and each later point is a delta from the one before: packed (10,5) then (2,-1)
	/// give (10,5) and (12,4).
	/// </summary>
	internal PointF[] ReadPointArray(bool A_0, bool A_1, int A_2)
	{
		PointF[] array = new PointF[A_2];
		for (int i = 0; i < A_2; i++)
		{
			if (A_0)
			{
				Point point = ReadPackedPoint();
				array[i] = ((i != 0) ? new PointF(array[i - 1].X + (float)point.X, array[i - 1].Y + (float)point.Y) : new PointF(point.X, point.Y));
			}
			else if (A_1)
			{
				Point point2 = ReadShortPoint();
				array[i] = new PointF(point2.X, point2.Y);
			}
			else
			{
				array[i] = ReadPointF2();
			}
		}
		return array;
	}

	internal RectangleF[] ReadRectangleArray(bool A_0, int A_1)
	{
		RectangleF[] array = new RectangleF[A_1];
		for (int i = 0; i < A_1; i++)
		{
			if (A_0)
			{
				Rectangle rectangle = ReadRectangle();
				array[i] = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
			}
			else
			{
				array[i] = ReadRectangleF2();
			}
		}
		return array;
	}

	/// <summary>
	/// Reads six floats in the order m11, m12, m21, m22, dx, dy, which is the order the Matrix
	/// constructor takes them.
	/// </summary>
	internal Matrix ReadMatrix2()
	{
		float m = ReadSingle();
		float m2 = ReadSingle();
		float m3 = ReadSingle();
		float m4 = ReadSingle();
		float dx = ReadSingle();
		float dy = ReadSingle();
		return new Matrix(m, m2, m3, m4, dx, dy);
	}
}
