/*
 * Byte- and char-level helpers for scanning PDF-style syntax: they classify whitespace, delimiters
 * and digits, slice and ASCII-decode byte ranges, and read a name or operand at a position. They
 * also decode hex digits, find the startxref keyword in a file, and guess whether a string holds
 * UTF-8 bytes. The scanners move forward from the index the caller gives and do no bounds checks,
 * so a run with no closing delimiter throws once it passes the array end.
 */
using System;
using System.IO;
using System.Text;

internal static class ByteTextHelpers
{
	public static bool IsWhitespace(byte value)
	{
		if (value == 32)
		{
			return true;
		}
		// (value & 248) != 8 means value lies outside 8..15, where only NUL still counts; inside
		// that range only 9, 10, 12 and 13 are accepted, so 8, 11, 14 and 15 are rejected.
		if ((value & 248) != 8)
		{
			return value == 0;
		}
		return value == 13 || value == 10 || value == 9 || value == 12;
	}

	public static bool IsWhitespace(char value)
	{
		if (value == ' ')
		{
			return true;
		}
		// Same range test as the byte overload, so chars such as 264, whose masked bits also equal
		// 8, reach the comparison below and fail it.
		if ((value & 248) != 8)
		{
			return value == '\0';
		}
		return value == '\r' || value == '\n' || value == '\t' || value == 12;
	}

	public static bool IsDelimiter(byte value)
	{
		switch (value)
		{
		// The whitespace bytes plus the ASCII codes of ( ) / < > [ ] { }.
		case 0:
		case 9:
		case 10:
		case 12:
		case 13:
		case 32:
		case 40:
		case 41:
		case 47:
		case 60:
		case 62:
		case 91:
		case 93:
		case 123:
		case 125:
			return true;
		}
		return false;
	}

	public static bool IsAsciiDigit(byte value)
	{
		// Accepts only 48..57, the codes of '0'..'9'.
		if (value >= 58)
		{
			return false;
		}
		return value > 47;
	}

	public static string GetEmptyString(string text)
	{
		// Reads each character without using it and always returns an empty string.
		for (int i = 0; i < text.Length; i++)
		{
			_ = text[i];
		}
		return string.Empty;
	}

	public static string DecodeAscii(byte[] data, int start, int end)
	{
		System.Text.Encoding ascii = Encoding.ASCII;
		return ascii.GetString(ByteTextHelpers.CopySlice(data, start, end));
	}

	/// <summary>
	/// end is exclusive; start 3 and end 7 copy data[3]..data[6] into 4 bytes, and end below start
	/// makes the array size negative, which throws.
	/// </summary>
	public static byte[] CopySlice(byte[] data, int start, int end)
	{
		int num = end - start;
		byte[] array = new byte[num];
		int num2 = start;
		for (int i = 0; i < num; i++)
		{
			array[i] = data[num2];
			num2++;
		}
		return array;
	}

	/// <summary>
	/// The do-while always takes the first non-whitespace byte even if it is a delimiter, so "
	/// /Font " read from 0 skips to 2 and returns "/Font".
	/// </summary>
	public static string ReadName(byte[] data, int position)
	{
		while (ByteTextHelpers.IsWhitespace(data[position]))
		{
			position++;
		}
		int start = position;
		do
		{
			position++;
		}
		while (!ByteTextHelpers.IsDelimiter(data[position]));
		return ByteTextHelpers.DecodeAscii(data, start, position);
	}

	/// <summary>
	/// Bytes before the first '[' or '/' are skipped; an array slice stops before ']', so "1 0 [2
	/// 3]" returns the bytes "[2 3", while a name runs to the next delimiter.
	/// </summary>
	public static byte[] ReadOperand(byte[] data, int position)
	{
		while (ByteTextHelpers.IsWhitespace(data[position]))
		{
			position++;
		}
		int start;
		while (true)
		{
			if (data[position] == 91)
			{
				start = position;
				while (data[position] != 93)
				{
					position++;
				}
				break;
			}
			if (data[position] == 47)
			{
				start = position;
				position++;
				while (!ByteTextHelpers.IsDelimiter(data[position]))
				{
					position++;
				}
				break;
			}
			position++;
		}
		return ByteTextHelpers.CopySlice(data, start, position);
	}

	/// <summary>
	/// Builds a 16-bit code from four hex digits; a '&gt;' in third place returns the first two
	/// digits, e.g. "41&gt;" gives 0x4100 &gt;&gt; 8 = 0x41, and "1A2&gt;" gives 0x1A20 &gt;&gt; 4
	/// = 0x1A2.
	/// </summary>
	public static char DecodeHexChar(byte[] data, int position)
	{
		int num = ByteTextHelpers.HexDigitValue(data[position]) << 12;
		num += ByteTextHelpers.HexDigitValue(data[position + 1]) << 8;
		int num2 = ByteTextHelpers.HexDigitValue(data[position + 2]);
		if (num2 < 0)
		{
			return (char)(num >> 8);
		}
		num += num2 << 4;
		num2 = ByteTextHelpers.HexDigitValue(data[position + 3]);
		if (num2 < 0)
		{
			return (char)(num >> 4);
		}
		num += num2;
		return (char)num;
	}

	public static int HexDigitValue(byte value)
	{
		if (value >= 48 && value <= 57)
		{
			return value - 48;
		}
		if (value >= 65 && value <= 70)
		{
			return value - 55;
		}
		if (value >= 97 && value <= 102)
		{
			return value - 87;
		}
		// '>' maps to -1 so DecodeHexChar can detect an early end; any other non-hex byte throws
		// ArgumentException.
		if (value == 62)
		{
			return -1;
		}
		throw new ArgumentException();
	}

	/// <summary>
	/// Unlike the byte overload, '&gt;' is not accepted here and throws.
	/// </summary>
	public static int HexDigitValue(char value)
	{
		if (value >= '0' && value <= '9')
		{
			return (int)(value - '0');
		}
		if (value >= 'A' && value <= 'F')
		{
			return (int)(value - 'A') + 10;
		}
		if (value >= 'a' && value <= 'f')
		{
			return (int)(value - 'a') + 10;
		}
		throw new ArgumentException();
	}

	public static void ReadTrailerInfo(string filename, out string xref_type, out long startxref_offset, out bool is_corrupt)
	{
		using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
		{
			using (ByteReader2 buffer = new ByteReader2(fs, 2048, null, 0L))
			{
				// cplq gives the position of the StartXref keyword, or -1 when it is absent, in
				// which case all three outputs get their empty defaults below.
				long position = buffer.cplq(0L, Keyword.StartXref);
				if (position != -1L)
				{
					// Moves past the keyword by CodeTables3.Table22Length bytes before reading the
					// token that follows.
					position += CodeTables3.Table22Length;
					long start = position;
					while (!ByteTextHelpers.IsDelimiter(buffer[position]))
					{
						position += 1L;
					}
					xref_type = buffer.cpmb(start, position);
					// The pre-increment first steps over the delimiter that ended the token, then
					// skips bytes above 127 and '%'.
					while (buffer[++position] > 127 || buffer[position] == 37)
					{
						position += 1L;
					}
					startxref_offset = position - 1L;
					// is_corrupt is true whenever Keyword.Linearized is found by this second
					// search, which starts at 0 with a limit of 1024.
					long marker = buffer.cplq(0L, 1024L, Keyword.Linearized);
					is_corrupt = marker != -1L;
					return;
				}
			}
		}
		xref_type = string.Empty;
		startxref_offset = 0L;
		is_corrupt = false;
	}

	/// <summary>
	/// Treats each char as one byte; empty text returns false, and only the share of ASCII chars
	/// (CR and LF allowed, other controls counted as invalid) decides the result.
	/// </summary>
	public static bool LooksLikeUtf8Text(string text)
	{
		if (text.Length == 0)
		{
			return false;
		}
		int[] array = new int[7];
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c < ' ' && c != '\n' && c != '\r')
			{
				array[6]++;
				continue;
			}
			if (c <= 127)
			{
				array[0]++;
			}
			else if (c <= 191)
			{
				array[6]++;
			}
			else if (c <= 223)
			{
				// A 2-byte lead at the end of the string makes the indexer throw, which ends the
				// scan without counting it.
				i++;
				try
				{
					c = text[i];
				}
				catch (IndexOutOfRangeException)
				{
					break;
				}
				if (c >= 128 && c <= 191)
				{
					array[1]++;
				}
				else
				{
					array[6]++;
				}
			}
			else if (c <= 239)
			{
				try
				{
					// Continuation chars (128..191) are counted one by one, so a sequence cut
					// short keeps the counts it made before the break.
					for (int j = 1; j <= 2; j++)
					{
						c = text[i + j];
						if (c >= 128 && c <= 191)
						{
							array[2]++;
						}
						else
						{
							array[6]++;
						}
					}
					i += 2;
				}
				catch (IndexOutOfRangeException)
				{
					break;
				}
			}
			else if (c <= 247)
			{
				try
				{
					for (int j = 1; j <= 3; j++)
					{
						c = text[i + j];
						if (c >= 128 && c <= 191)
						{
							array[3]++;
						}
						else
						{
							array[6]++;
						}
					}
					i += 3;
				}
				catch (IndexOutOfRangeException)
				{
					break;
				}
			}
			else
			{
				array[6]++;
			}
		}
		// Integer percentages of the length: 7 ASCII chars out of 10 give 70 and true, 6 out of 9
		// give 66 and false.
		for (int j = 0; j < 7; j++)
		{
			array[j] = array[j] * 100 / text.Length;
		}
		return array[0] >= 70;
	}
}
