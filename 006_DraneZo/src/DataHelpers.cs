/*
 * Static helpers for splitting text, reading and copying streams, writing little-endian integers,
 * checking arguments, testing characters and formatting hex. LoadEmbeddedData and ReadFileBytes
 * both open a stream and pass it to ReadAllBytes, which uses CopyStream for the actual transfer.
 * The separator and hex-digit arrays are shared static instances.
 */
using System;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Collections.Generic;
using System.Text;

internal sealed class DataHelpers
{
	private static readonly char[] CommaSeparator = new char[1] { ',' };

	private static readonly char[] DotSeparator = new char[1] { '.' };

	private static readonly char[] HexDigits = new char[16]
	{
		'0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
		'A', 'B', 'C', 'D', 'E', 'F'
	};

	public static readonly byte[] EmbeddedData = new byte[8] { 0, 16, 32, 128, 80, 68, 52, 76 };

	/// <summary>
	/// Splits str at each separator character and keeps the separators as tokens of their own.
	/// Pieces that are empty or only whitespace are dropped, but kept pieces are not trimmed. For
	/// example, "a, b" with ',' gives "a", "," and " b". A null or empty string gives an empty
	/// array.
	/// </summary>
	public static string[] Tokenize(string str, char[] charsSeparator)
	{
		if (!HasText(str))
		{
			return new string[0];
		}
		List<string> list = new List<string>();
		int num = 0;
		while (num < str.Length)
		{
			int num2 = str.IndexOfAny(charsSeparator, num);
			// A separator at the current position is emitted on its own, unless it is whitespace.
			if (num2 == num)
			{
				if (str.Substring(num, 1).Trim().Length > 0)
				{
					list.Add(str.Substring(num, 1));
				}
				num++;
			}
			else
			{
				// When no separator remains, the rest of the string becomes the last token, unless
				// it is blank.
				if (0 > num2)
				{
					if (str.Substring(num).Trim().Length <= 0)
					{
						break;
					}
					list.Add(str.Substring(num));
					break;
				}
				if (str.Substring(num, num2 - num).Trim().Length > 0)
				{
					list.Add(str.Substring(num, num2 - num));
				}
				if (str.Substring(num2, 1).Trim().Length > 0)
				{
					list.Add(str.Substring(num2, 1));
				}
				num = num2 + 1;
			}
		}
		return list.ToArray();
	}

	public static byte[] LoadEmbeddedData()
	{
		byte[] result;
		using (Stream stream = OpenEmbeddedStream())
		{
			result = ReadAllBytes(stream);
		}
		return result;
	}

	public static Stream OpenEmbeddedStream()
	{
		return CultureHelper.OpenResource(StringDecoder2.GetString(1580462712));
	}

	/// <summary>
	/// Writes the lowest byte first and shifts right by 8 four times, so 0x01020304 becomes 04 03
	/// 02 01 at buffer[offset..offset+3]. The caller must leave four bytes free from offset.
	/// </summary>
	public static void WriteInt32LittleEndian(int value, byte[] buffer, int offset)
	{
		for (int i = 0; i < 4; i++)
		{
			buffer[offset + i] = (byte)value;
			value >>= 8;
		}
	}

	public static void WriteUInt32LittleEndian(uint value, Stream stream)
	{
		for (int i = 0; i < 4; i++)
		{
			stream.WriteByte((byte)value);
			value >>= 8;
		}
	}

	/// <summary>
	/// Each char is cast to a byte, which keeps only its low 8 bits, so only ASCII text round-trips
	/// unchanged.
	/// </summary>
	public static void WriteAsciiString(string value, Stream stream)
	{
		for (int i = 0; i < value.Length; i++)
		{
			stream.WriteByte((byte)value[i]);
		}
	}

	public static bool IsOdd(long value)
	{
		return (value & 1L) != 0;
	}

	/// <summary>
	/// Rounds the quotient up when there is a remainder. For example, 10 / 4 gives 2 with remainder
	/// 2, so the result is 3. The long quotient is narrowed to int.
	/// </summary>
	public static int CeilDivide(long value, int divider)
	{
		long num = value / divider;
		if (value % divider != 0L)
		{
			num++;
		}
		return (int)num;
	}

	/// <summary>
	/// Rounds up to the next multiple, so AlignUp(10, 4) = 3 * 4 = 12 and AlignUp(8, 4) = 8.
	/// </summary>
	public static int AlignUp(long value, int divider)
	{
		return CeilDivide(value, divider) * divider;
	}

	/// <summary>
	/// Moves to the next multiple of alignment, extending the stream first if that position lies
	/// past its end. The stream must support seeking and SetLength.
	/// </summary>
	public static void AlignStreamPosition(Stream stream, int alignment)
	{
		int num = AlignUp(stream.Position, alignment);
		if (stream.Length < num)
		{
			stream.SetLength(num);
		}
		stream.Position = num;
	}

	/// <summary>
	/// Reads with a single Read call and restores the original position. If fewer than count bytes
	/// are returned, the rest of the array stays zero.
	/// </summary>
	public static byte[] PeekBytes(Stream stream, int count)
	{
		long position = stream.Position;
		byte[] array = new byte[count];
		stream.Read(array, 0, array.Length);
		stream.Position = position;
		return array;
	}

	public static void CopyStream(Stream input, Stream output)
	{
		CopyStream(input, output, CancellationToken.None);
	}

	/// <summary>
	/// Copies from the input's current position to its end in 4096-byte chunks. Cancellation is
	/// checked before and after every read, so a cancelled token stops the copy before the next
	/// write.
	/// </summary>
	public static void CopyStream(Stream input, Stream output, CancellationToken cancel)
	{
		if (input == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580462633));
		}
		if (output == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580462626));
		}
		byte[] buffer = new byte[4096];
		int count;
		while (true)
		{
			cancel.ThrowIfCancellationRequested();
			int num = input.Read(buffer, 0, buffer.Length);
			count = num;
			cancel.ThrowIfCancellationRequested();
			if (count <= 0)
			{
				break;
			}
			output.Write(buffer, 0, count);
		}
	}

	/// <summary>
	/// An existing MemoryStream is returned as the same instance, with its position untouched. Any
	/// other stream is copied from its current position into a new MemoryStream whose initial
	/// capacity is its Length, and that new stream is left positioned at its end.
	/// </summary>
	public static MemoryStream ToMemoryStream(Stream stream)
	{
		if (stream is MemoryStream result)
		{
			return result;
		}
		result = new MemoryStream((int)stream.Length);
		CopyStream(stream, result);
		return result;
	}

	/// <summary>
	/// Allocates exactly stream.Length bytes and wraps them in a MemoryStream, which cannot grow
	/// past that array. The position is reset to 0 first, so the stream must be seekable and the
	/// whole content is read, whatever the caller had read before.
	/// </summary>
	public static byte[] ReadAllBytes(Stream stream)
	{
		if (stream == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580462647));
		}
		byte[] array = new byte[(int)stream.Length];
		MemoryStream memoryStream = new MemoryStream(array);
		try
		{
			stream.Position = 0L;
			CopyStream(stream, memoryStream);
			return array;
		}
		finally
		{
			((IDisposable)memoryStream).Dispose();
		}
	}

	public static void CopyFileToStream(string filePath, Stream outputStream)
	{
		using Stream input = File.OpenRead(filePath);
		CopyStream(input, outputStream);
	}

	public static byte[] ReadFileBytes(string filePath)
	{
		byte[] result;
		using (Stream stream = File.OpenRead(filePath))
		{
			result = ReadAllBytes(stream);
		}
		return result;
	}

	/// <summary>
	/// An invalid combination such as February 30 makes the constructor throw, and
	/// DateTime.MinValue is returned instead.
	/// </summary>
	public static DateTime SafeDateTime(int year, int month, int day, int hour, int minute, int second, int millisecond)
	{
		try
		{
			return new DateTime(year, month, day, hour, minute, second, millisecond);
		}
		catch (Exception)
		{
			return DateTime.MinValue;
		}
	}

	public static bool HasText(string str)
	{
		if (str != null)
		{
			return str.Length > 0;
		}
		return false;
	}

	public static bool IsAscii(string str)
	{
		for (int i = 0; i < str.Length; i++)
		{
			if (str[i] > '\u007f')
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Strings of three characters or fewer, and strings no longer than the limit, come back
	/// unchanged. Otherwise the first maxDisplayedLength - 3 characters go into a decoded format
	/// string, so length 10 with a limit of 6 keeps 3 characters.
	/// </summary>
	public static string TruncateWithEllipsis(string str, int maxDisplayedLength)
	{
		if (str != null && str.Length > 3 && str.Length > maxDisplayedLength)
		{
			return string.Format(StringDecoder2.GetString(1580498931), str.Substring(0, maxDisplayedLength - 3));
		}
		return str;
	}

	public static string NullToEmpty(string str)
	{
		if (str != null)
		{
			return str;
		}
		return string.Empty;
	}

	public static void RequireNonEmpty(string arg, string parameterName)
	{
		if (!HasText(arg))
		{
			throw new ArgumentException(StringDecoder2.GetString(1580498822), parameterName);
		}
	}

	public static void RequireNotNull(object arg, string parameterName)
	{
		if (arg == null)
		{
			throw new ArgumentNullException(parameterName);
		}
	}

	public static void RequireInRange(int value, int lowerLimit, int upperLimit, string parameterName)
	{
		if (value < lowerLimit || value > upperLimit)
		{
			throw new ArgumentOutOfRangeException(parameterName, string.Format(StringDecoder2.GetString(1580498867), lowerLimit, upperLimit));
		}
	}

	public static void RequirePositive(int value, string parameterName)
	{
		if (value <= 0)
		{
			throw new ArgumentOutOfRangeException(parameterName, StringDecoder2.GetString(1580498535));
		}
	}

	/// <summary>
	/// The lower limit is checked first. Out-of-range values either throw or are replaced by the
	/// matching substitution value, which need not equal the limit.
	/// </summary>
	public static double ClampValue(double value, double lowerLimit, double lowerSubstitution, double upperLimit, double upperSubstitution, bool raiseException, string errorMessage)
	{
		if (value < lowerLimit)
		{
			if (raiseException)
			{
				throw new ArgumentOutOfRangeException(errorMessage);
			}
			return lowerSubstitution;
		}
		if (value > upperLimit)
		{
			if (raiseException)
			{
				throw new ArgumentOutOfRangeException(errorMessage);
			}
			return upperSubstitution;
		}
		return value;
	}

	/// <summary>
	/// Math.Round uses banker's rounding by default, so 2.5 gives 2 and 3.5 gives 4.
	/// </summary>
	public static int RoundToInt(double value)
	{
		return (int)Math.Round(value);
	}

	/// <summary>
	/// The cast truncates toward zero, so -2.7 gives -2.
	/// </summary>
	public static int TruncateToInt(double value)
	{
		return (int)(long)value;
	}

	public static bool IsAsciiOnly(string str)
	{
		for (int i = 0; i < str.Length; i++)
		{
			if (str[i] > '\u007f')
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// With ignoreCase, both strings are upper-cased with the current culture before the
	/// ordinal-free IndexOf search.
	/// </summary>
	public static bool ContainsText(string source, string toCheck, bool ignoreCase)
	{
		if (ignoreCase)
		{
			source = source.ToUpper();
			toCheck = toCheck.ToUpper();
		}
		return source.IndexOf(toCheck) >= 0;
	}

	/// <summary>
	/// Only the space character counts as blank; tabs and other whitespace make this return false.
	/// An empty string returns true.
	/// </summary>
	public static bool IsBlank(string string1)
	{
		int num = string1.Length;
		for (int i = 0; i < num; i++)
		{
			if (string1[i] != ' ')
			{
				return false;
			}
		}
		return true;
	}

	public static char[] StringBuilderToChars(StringBuilder stringBuilder)
	{
		char[] array = new char[stringBuilder.Length];
		stringBuilder.CopyTo(0, array, 0, stringBuilder.Length);
		return array;
	}

	public static bool IsAllWhiteSpace(string str)
	{
		for (int i = 0; i < str.Length; i++)
		{
			if (!char.IsWhiteSpace(str[i]))
			{
				return false;
			}
		}
		return true;
	}

	public static bool ContainsWhiteSpace(string str)
	{
		for (int i = 0; i < str.Length; i++)
		{
			if (char.IsWhiteSpace(str[i]))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// There is no validation: digits map by offset from '0', anything above 'F' is treated as
	/// lowercase and anything else as uppercase. For example, 'b' gives 98 - 97 + 10 = 11.
	/// </summary>
	public static int HexDigitValue(char c)
	{
		if (c <= '9')
		{
			return c - 48;
		}
		if (c > 'F')
		{
			return c - 97 + 10;
		}
		return c - 65 + 10;
	}

	public static bool IsHexChar(char chr)
	{
		if (chr >= '0' && chr <= '9')
		{
			return true;
		}
		if ((chr < 'A' || chr > 'F') && (chr < 'a' || chr > 'f'))
		{
			return false;
		}
		return true;
	}

	public static bool IsDigitString(string s)
	{
		string text = s;
		for (int i = 0; i < text.Length; i++)
		{
			if (!IsDigitChar(text[i]))
			{
				return false;
			}
		}
		return true;
	}

	public static bool IsHexString(string s)
	{
		string text = s;
		for (int i = 0; i < text.Length; i++)
		{
			if (!IsHexChar(text[i]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// In reverse order, start moves to the last byte and steps backward, so {0x12, 0x34} gives
	/// "3412" and forward order gives "1234". The output always uses uppercase digits.
	/// </summary>
	public static string ToHexString(byte[] buffer, int start, int count, bool useReverseOrder)
	{
		StringBuilder stringBuilder = new StringBuilder(count * 2);
		int num = (useReverseOrder ? (-1) : 1);
		if (useReverseOrder)
		{
			start += count - 1;
		}
		for (int i = 0; i < count; i++)
		{
			stringBuilder.Append(ByteToHexChars(buffer[start]));
			start += num;
		}
		return stringBuilder.ToString();
	}

	public static char[] ByteToHexChars(byte value)
	{
		return new char[2]
		{
			HexDigits[(value >> 4) & 0xF],
			HexDigits[value & 0xF]
		};
	}

	public static string ToHexString(byte[] buffer)
	{
		return ToHexString(buffer, 0, buffer.Length, useReverseOrder: false);
	}

	public static bool EqualsText(string expression, string pattern)
	{
		return StringCompare.EqualsIgnoreCase(expression, pattern);
	}

	/// <summary>
	/// Sizes match if both dimensions agree within accuracy, or if they agree with width and height
	/// swapped, so 10x20 matches 20x10.
	/// </summary>
	public static bool SizesAlmostEqual(SizeF first, SizeF second, double accuracy)
	{
		if (!(Math.Abs(first.Width - second.Width) <= accuracy) || !(Math.Abs(first.Height - second.Height) <= accuracy))
		{
			if (Math.Abs(first.Width - second.Height) <= accuracy)
			{
				return Math.Abs(first.Height - second.Width) <= accuracy;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Index 0 holds the least significant bit, so 5 gives true, false, true, followed by five
	/// false values.
	/// </summary>
	public static bool[] ByteToBits(byte value)
	{
		bool[] array = new bool[8];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = ((value & (1 << i)) != 0);
		}
		return array;
	}

	/// <summary>
	/// Guid.ToByteArray stores the first three fields little-endian. Reversing those 4-, 2- and
	/// 2-byte groups yields bytes in the order of the GUID's text form.
	/// </summary>
	public static byte[] GuidToBigEndianBytes(Guid value)
	{
		byte[] array = value.ToByteArray();
		Array.Reverse(array, 0, 4);
		Array.Reverse(array, 4, 2);
		Array.Reverse(array, 6, 2);
		return array;
	}

	/// <summary>
	/// The returned arrays are the shared static instances, so callers must not modify them.
	/// </summary>
	public static char[] GetNumberSeparators()
	{
		return ValueConverter6.GetDecimalSeparatorChar() switch
		{
			',' => CommaSeparator, 
			_ => DotSeparator, 
		};
	}

	/// <summary>
	/// Needs a seekable base stream, because it reads Length and Position.
	/// </summary>
	public static bool CanReadBytes(BinaryReader reader, int length)
	{
		return length <= reader.BaseStream.Length - reader.BaseStream.Position;
	}

	private static bool IsDigitChar(char c)
	{
		if (c >= '0' && c <= '9')
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The corners are returned in the order top-left, top-right, bottom-right, bottom-left.
	/// </summary>
	public static PointF[] RectangleCorners(RectangleF rectangle)
	{
		return new PointF[4]
		{
			new PointF(rectangle.Left, rectangle.Top),
			new PointF(rectangle.Right, rectangle.Top),
			new PointF(rectangle.Right, rectangle.Bottom),
			new PointF(rectangle.Left, rectangle.Bottom)
		};
	}
}
