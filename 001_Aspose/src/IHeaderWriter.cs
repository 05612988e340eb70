/*
 * Writes PDF syntax straight to a stream: raw ASCII tokens, text object markers, name and value
 * pairs, and literal or hex strings. The name writers emit nothing when the value is null or
 * empty, and the date writer treats DateTime.MinValue as absent. When an encryption handler is
 * set, string and date values go through it and are emitted as hex between angle brackets;
 * otherwise they are escaped byte by byte. The static Append helpers format numbers, points,
 * rectangles, colors and dates into a StringBuilder for these writers.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

internal class IHeaderWriter
{
	private Stream stream;

	/// <summary>
	/// Optional handler: while null, strings and dates are written in plain form, and once set they
	/// are encrypted and written as hex.
	/// </summary>
	[FieldFlag]
	private PdfEncryptionHandler encryption;

	public IHeaderWriter(Stream output)
	{
		if (output == null)
		{
			throw new ArgumentNullException("outs");
		}
		stream = output;
	}

	public Stream GetStream()
	{
		return stream;
	}

	public void SetStream(Stream output)
	{
		stream = output;
	}

	public void Close()
	{
		stream.Close();
	}

	public void WriteByte(byte value)
	{
		stream.WriteByte(value);
	}

	/// <summary>
	/// Each char is cast to a byte, so only the low 8 bits are kept: 'A' (0x41) writes 0x41, and so
	/// does U+0141.
	/// </summary>
	public void WriteRaw(string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			stream.WriteByte((byte)text[i]);
		}
	}

	/// <summary>
	/// Each byte is formatted by NumberFormatter.FormatIntVariantH and written as text, not as the
	/// raw byte.
	/// </summary>
	public void WriteRawBytes(byte[] bytes)
	{
		foreach (byte b in bytes)
		{
			WriteRaw(NumberFormatter.FormatIntVariantH(b));
		}
	}

	public void WriteRawBytesRange(byte[] bytes, int offset, int count)
	{
		// Stops at offset + count or at the array end, whichever comes first, so a count reaching
		// past the end is cut short rather than throwing.
		for (int i = offset; i < offset + count && i < bytes.Length; i++)
		{
			byte index = bytes[i];
			WriteRaw(NumberFormatter.FormatIntVariantH(index));
		}
	}

	public void WriteBytes(byte[] bytes, int offset, int count)
	{
		stream.Write(bytes, offset, count);
	}

	public void WriteLine(string text)
	{
		WriteRaw(text);
		WriteRaw("(\r\n");
	}

	public void WriteNewline()
	{
		WriteRaw("() Tj\r\n");
	}

	public void WriteTextNewline(string text)
	{
		WriteRaw(text);
		WriteNewline();
	}

	public void WriteStart()
	{
		WriteRaw("BT\n");
	}

	public void WriteEnd()
	{
		WriteRaw("ET\n");
	}

	public void WriteNameValue(string name, string value)
	{
		if (value != null && !(value == ""))
		{
			WriteRaw(name);
			WriteRaw("(\r\n");
			WriteRaw(value);
			WriteRaw("(\r\n");
		}
	}

	public void WriteNameText(string name, string value)
	{
		if (value != null && !(value == ""))
		{
			WriteRaw(name);
			WriteRaw("(\r\n");
			// The UTF-8 bytes go out as they are, with no escaping of parentheses or backslashes,
			// unlike WriteNameString.
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			WriteBytes(bytes, 0, bytes.Length);
			WriteRaw("(\r\n");
		}
	}

	public void WriteNameString(string name, string value)
	{
		if (value == null || value == "")
		{
			return;
		}
		WriteRaw(name);
		// Without encryption the UTF-8 bytes are escaped one by one through WriteEscapedBytes;
		// with it, the handler's kyh output is written through WriteRawBytes.
		if (GetEncryption() == null)
		{
			WriteRaw("<");
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			WriteEscapedBytes(bytes);
			WriteRaw(">\r\n");
			return;
		}
		WriteRaw("<");
		byte[] encrypted = GetEncryption().kyh(value);
		WriteRawBytes(encrypted);
		WriteRaw(">\r\n");
	}

	public void WriteNameUnicodeString(string name, string value)
	{
		if (value != null && !(value == ""))
		{
			WriteRaw(name);
			if (GetEncryption() == null)
			{
				WriteRaw("<");
				// Bytes 254 and 255 are written unescaped before the characters; then each UTF-16
				// unit goes high byte first, so 'A' (0x0041) becomes 0x00 then 0x41.
				WriteByte(254);
				WriteByte(255);
				for (int i = 0; i < value.Length; i++)
				{
					int num = value[i];
					WriteEscapedByte((byte)(num >> 8));
					WriteEscapedByte((byte)num);
				}
				WriteRaw(">\r\n");
				return;
			}
			WriteRaw("<");
			byte[] encrypted = GetEncryption().kye(value);
			WriteRawBytes(encrypted);
			WriteRaw(">\r\n");
		}
	}

	public void WriteNameRectangle(string name, RectangleF rectangle)
	{
		StringBuilder stringBuilder = new StringBuilder(64);
		AppendRectangle(rectangle, stringBuilder);
		WriteNameValue(name, stringBuilder.ToString());
	}

	public void WriteNameDate(string name, DateTime date)
	{
		// DateTime.MinValue counts as no date, so nothing is written for it.
		if (!(date == DateTime.MinValue))
		{
			if (GetEncryption() == null)
			{
				StringBuilder stringBuilder = new StringBuilder(16);
				AppendDate(date, stringBuilder);
				WriteNameValue(name, stringBuilder.ToString());
				return;
			}
			// Encrypted dates are built with AppendDateValue, without the parentheses AppendDate
			// adds, and the handler's output goes between angle brackets instead.
			StringBuilder stringBuilder2 = new StringBuilder(16);
			AppendDateValue(date, stringBuilder2);
			WriteRaw(name);
			WriteRaw("<");
			byte[] encrypted = GetEncryption().kyh(stringBuilder2.ToString());
			WriteRawBytes(encrypted);
			WriteRaw(">\r\n");
		}
	}

	public void WriteNameInt(string name, int value)
	{
		WriteNameValue(name, NumberFormatter.FormatInt(value));
	}

	public void WriteNameFloat(string name, float value)
	{
		StringBuilder stringBuilder = new StringBuilder(16);
		AppendFloat(value, stringBuilder);
		WriteNameValue(name, stringBuilder.ToString());
	}

	public void WriteAsciiRaw(string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			WriteEscapedByte((byte)text[i]);
		}
	}

	public void WriteEscapedBytes(byte[] bytes)
	{
		for (int i = 0; i < bytes.Length; i++)
		{
			WriteEscapedByte(bytes[i]);
		}
	}

	public void WriteEscapedByte(byte value)
	{
		// Carriage return (13) becomes the two characters backslash and r. '(' (40), ')' (41) and
		// backslash (92) get a backslash in front. Every other byte is written unchanged.
		switch (value)
		{
		default:
			WriteByte(value);
			break;
		case 13:
			WriteRaw("\\r");
			break;
		case 40:
		case 41:
		case 92:
			WriteByte(92);
			WriteByte(value);
			break;
		}
	}

	public static string FormatDateElement(string name, DateTime date)
	{
		// Capacity estimate: 24 for the date and brackets, plus twice the name length for the
		// opening and closing tags.
		StringBuilder stringBuilder = new StringBuilder(24 + (name.Length << 1));
		stringBuilder.Append('<');
		stringBuilder.Append(name);
		stringBuilder.Append('>');
		AppendDateValue(date, stringBuilder);
		stringBuilder.Append("</");
		stringBuilder.Append(name);
		stringBuilder.Append('>');
		return stringBuilder.ToString();
	}

	public static string FormatElement(string name, string value)
	{
		// value must not be null, since its Length is read for the capacity before anything is
		// appended.
		StringBuilder stringBuilder = new StringBuilder(8 + (name.Length << 1) + value.Length);
		stringBuilder.Append('<');
		stringBuilder.Append(name);
		stringBuilder.Append('>');
		stringBuilder.Append(value);
		stringBuilder.Append("</");
		stringBuilder.Append(name);
		stringBuilder.Append('>');
		return stringBuilder.ToString();
	}

	public static void AppendDate(DateTime date, StringBuilder builder)
	{
		builder.Append("(D:");
		NumberFormatter.AppendDateTime(date, builder);
		builder.Append(')');
	}

	public static void AppendDateValue(DateTime date, StringBuilder builder)
	{
		builder.Append("D:");
		NumberFormatter.AppendDateTime(date, builder);
	}

	public static void AppendPoint(PointF point, StringBuilder builder)
	{
		AppendFloat(point.X, builder);
		builder.Append(' ');
		AppendFloat(point.Y, builder);
	}

	public static void AppendPoints(PointF[] points, StringBuilder builder)
	{
		// points[0] is read before the loop, so an empty array throws IndexOutOfRangeException; a
		// single point gives just its X and Y.
		AppendPoint(points[0], builder);
		for (int i = 1; i < points.Length; i++)
		{
			builder.Append(' ');
			AppendPoint(points[i], builder);
		}
	}

	public static void AppendRectangle(RectangleF rectangle, StringBuilder builder)
	{
		// Order is left, top, right, bottom: a rectangle at (10, 20) of size 30 by 40 gives [10 20
		// 40 60], each number formatted by AppendFloat.
		builder.Append('[');
		AppendFloat(rectangle.Left, builder);
		builder.Append(' ');
		AppendFloat(rectangle.Top, builder);
		builder.Append(' ');
		AppendFloat(rectangle.Right, builder);
		builder.Append(' ');
		AppendFloat(rectangle.Bottom, builder);
		builder.Append(']');
	}

	public static void AppendFloat(float value, StringBuilder builder)
	{
		// Values under 0.001 in magnitude get 6 digits instead of 4, so 0.0005 is passed with 6
		// and 1.5 with 4.
		bool flag = Math.Abs(value) < 0.001;
		NumberFormatter.AppendDoubleDigits(value, flag ? 6 : 4, builder);
	}

	public static void AppendFloatPrecision(float value, int digits, StringBuilder builder)
	{
		NumberFormatter.AppendDoubleDigits(value, digits, builder);
	}

	public static void AppendFloatArray(float[] values, StringBuilder builder)
	{
		builder.Append('[');
		AppendFloat(values[0], builder);
		for (int i = 1; i < values.Length; i++)
		{
			builder.Append(' ');
			AppendFloat(values[i], builder);
		}
		builder.Append(']');
	}

	public static void AppendColor(Color color, StringBuilder builder)
	{
		// Channels are scaled from 0..255 to 0..1, so R = 255 gives 1 and R = 51 gives 0.2; alpha
		// is not written.
		AppendFloat(color.R / 255f, builder);
		builder.Append(' ');
		AppendFloat(color.G / 255f, builder);
		builder.Append(' ');
		AppendFloat(color.B / 255f, builder);
	}

	internal PdfEncryptionHandler GetEncryption()
	{
		return encryption;
	}

	internal void SetEncryption(PdfEncryptionHandler handler)
	{
		encryption = handler;
	}
}
