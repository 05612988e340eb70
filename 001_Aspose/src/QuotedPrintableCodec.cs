/*
 * Converts text to and from quoted-printable form, where '=' plus two hex digits stands for a byte
 * and an '=' ending a line is a soft break. EncodeQuotedPrintable and EncodeToWriter escape
 * characters with prefixes from StringTable and break the line once column 75 is reached.
 * DecodeStream works character by character, EncodeLines line by line through DecodeLine, and
 * DecodeQuotedPrintable goes from a string to bytes. Escape runs are gathered before HexToString
 * decodes them, so a character spread over several bytes comes back whole.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Cells;

internal sealed class QuotedPrintableCodec
{
	public QuotedPrintableCodec()
	{
	}

	public static Stream EncodeQuotedPrintable(Stream source, Encoding encoding)
	{
		MemoryStream memoryStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
		StreamWriter writer = new StreamWriter(memoryStream, encoding);
		QuotedPrintableCodec.EncodeToWriter(source, writer, encoding);
		memoryStream.Flush();
		memoryStream.Seek(0L, SeekOrigin.Begin);
		return memoryStream;
	}

	public static void EncodeToWriter(Stream stream, StreamWriter writer, Encoding encoding)
	{
		StreamReader streamReader = new StreamReader(stream, encoding);
		// column tracks the output position on the line, starting at 1; reaching 75 forces a line
		// break.
		int column = 1;
		int firstValue = streamReader.Read();
		if (firstValue == -1)
		{
			writer.Flush();
			return;
		}
		char current = (char)firstValue;
		while (streamReader.Peek() != -1)
		{
			int value = streamReader.Read();
			char next = (char)value;
			if ((current < '!' || current > '~' || current == '=') && current != '\r' && current != '\n' && current != ' ')
			{
				string text = Convert.ToString((int)current, 16);
				// Convert.ToString gives a single hex digit below 0x10, e.g. tab gives "9", so
				// those codes get their own prefix.
				if (current < '\u0010')
				{
					writer.Write(StringTable.xjd(-301243671) + text);
					column += 2;
				}
				else if (current > '\u007f')
				{
					writer.Write(current);
					column++;
				}
				else
				{
					writer.Write(StringTable.xjd(-301352423) + text);
					// Together with the increment below, an escape adds 3 to column; e.g. '='
					// gives "3d", so column rises by 2 and then by 1.
					column += text.Length;
				}
			}
			else if (value > -1 && current == ' ' && (next == '\n' || next == '\r'))
			{
				writer.Write(StringTable.xjd(-301243680));
				column += 2;
			}
			else
			{
				writer.Write(current);
			}
			if (current != '\n')
			{
				column++;
			}
			if (next == '\n')
			{
				column = 1;
			}
			if (column >= 75)
			{
				writer.WriteLine(StringTable.xjd(-301352423));
				column = 1;
			}
			current = next;
		}
		// The loop only handles characters that have a successor, so the last character is
		// checked here.
		if (current == ' ')
		{
			writer.Write(StringTable.xjd(-301243680));
		}
		else if ((current < '!' || current == '\u007f' || current == '=') && current != '\r' && current != '\n')
		{
			string text = Convert.ToString((int)current, 16);
			writer.Write((current < '\u0010' ? StringTable.xjd(-301243671) : StringTable.xjd(-301352423)) + text);
		}
		else
		{
			writer.Write(current);
		}
		writer.Flush();
	}

	/// <summary>
	/// Decodes one line whose terminator ReadLine has already removed. Escape runs are decoded
	/// together, other characters are copied, and runs of spaces shrink to one space. No line break
	/// is written, so lines decoded in turn come out joined.
	/// </summary>
	private static void DecodeLine(string line, StreamWriter writer, Encoding encoding)
	{
		if (string.IsNullOrEmpty(line))
		{
			return;
		}
		char[] array = line.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			char c = array[i];
			if (c == '=')
			{
				StringBuilder stringBuilder = new StringBuilder();
				// Steps three characters per escape; the first character that is not a valid
				// escape ends the run and is copied after the gathered bytes are flushed.
				for (; i < array.Length; i += 3)
				{
					if (array[i] == '=' && i + 2 < array.Length && QuotedPrintableCodec.IsHexDigit(array[i + 1]) && QuotedPrintableCodec.IsHexDigit(array[i + 2]))
					{
						stringBuilder.Append(array[i + 1]);
						stringBuilder.Append(array[i + 2]);
					}
					else
					{
						if (stringBuilder.Length > 0)
						{
							writer.Write(QuotedPrintableCodec.HexToString(stringBuilder.ToString(), encoding.WebName));
							stringBuilder.Length = 0;
						}
						// An '=' that ends the line is a soft break and is dropped.
						if (i < array.Length - 1 || array[i] != '=')
						{
							writer.Write(array[i]);
						}
						break;
					}
				}
				if (stringBuilder.Length > 0)
				{
					writer.Write(QuotedPrintableCodec.HexToString(stringBuilder.ToString(), encoding.WebName));
				}
			}
			else if (c == ' ')
			{
				// e.g. "a   b" becomes "a b"; i steps back one so the outer loop's increment lands
				// on the next non-space.
				i++;
				while (i < array.Length)
				{
					c = array[i];
					if (c != ' ')
					{
						break;
					}
					i++;
				}
				i--;
				writer.Write(' ');
			}
			else
			{
				writer.Write(c);
			}
		}
	}

	/// <summary>
	/// Builds bytes and then decodes them with encoding. Soft breaks "=\r\n" and "=\n" vanish, and
	/// '=' plus two characters accepted by DoubleFormatter.stt becomes one byte through
	/// NumberFormatter.apeg. Every other character is cast to a byte, and null or empty input is
	/// returned unchanged.
	/// </summary>
	internal static string DecodeQuotedPrintable(string text, Encoding encoding)
	{
		if (string.IsNullOrEmpty(text))
		{
			return text;
		}
		MemoryStream memoryStream = new MemoryStream();
		int length = text.Length;
		for (int i = 0; i < length; i++)
		{
			char c = text[i];
			if (c == '=')
			{
				if (i + 1 < length)
				{
					if (text[i + 1] == '\r' && i + 2 < length && text[i + 2] == '\n')
					{
						i += 2;
						continue;
					}
					if (text[i + 1] == '\n')
					{
						i++;
						continue;
					}
				}
				if (i + 2 < length && DoubleFormatter.stt(text[i + 1]) && DoubleFormatter.stt(text[i + 2]))
				{
					byte value = (byte)NumberFormatter.apeg(text.Substring(i + 1, 2));
					memoryStream.WriteByte(value);
					i += 2;
				}
				else
				{
					// A '=' that starts no escape is kept as byte 61, the code of '=' itself.
					memoryStream.WriteByte(61);
				}
			}
			else
			{
				memoryStream.WriteByte((byte)c);
			}
		}
		return encoding.GetString(memoryStream.ToArray());
	}

	/// <summary>
	/// Decodes source line by line through DecodeLine into a new stream that is rewound to the
	/// start.
	/// </summary>
	public static Stream EncodeLines(Stream source, Encoding encoding)
	{
		Stream stream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
		StreamWriter writer = new StreamWriter(stream, encoding);
		StreamReader streamReader = new StreamReader(source, encoding);
		while (streamReader.Peek() != -1)
		{
			QuotedPrintableCodec.DecodeLine(streamReader.ReadLine(), writer, encoding);
		}
		writer.Flush();
		stream.Position = 0L;
		return stream;
	}

	public static Stream DecodeStream(Stream source, Encoding encoding)
	{
		Stream stream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
		StreamWriter writer = new StreamWriter(stream, encoding);
		StreamReader streamReader = new StreamReader(source, encoding);
		while (streamReader.Peek() != -1)
		{
			char c = (char)streamReader.Read();
			if (c == '=')
			{
				if (QuotedPrintableCodec.DecodeEscape(c, streamReader, writer, encoding))
				{
					continue;
				}
			}
			else
			{
				QuotedPrintableCodec.WriteCharacter(c, streamReader, writer, encoding);
			}
			writer.Flush();
		}
		writer.Flush();
		stream.Position = 0L;
		return stream;
	}

	/// <summary>
	/// Handles the two characters after '='. A soft break writes nothing, and a non-hex pair is
	/// copied together with the '=' before true is returned. A hex pair starts a run that absorbs
	/// following escapes and soft breaks, writes invalid ones literally, and then decodes the run
	/// at once.
	/// </summary>
	private static bool DecodeEscape(char current, StreamReader reader, StreamWriter writer, Encoding encoding)
	{
		char first = (char)reader.Read();
		if (first == '\n')
		{
			return false;
		}
		char second = (char)reader.Read();
		if (first == '\r' && second == '\n')
		{
			return false;
		}
		if (!QuotedPrintableCodec.IsHexDigit(first) || !QuotedPrintableCodec.IsHexDigit(second))
		{
			writer.Write(current);
			writer.Write(first);
			writer.Write(second);
			return true;
		}
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(first);
		stringBuilder.Append(second);
		current = (char)reader.Read();
		while (current == '=')
		{
			first = (char)reader.Read();
			if (first == '\n')
			{
				current = (char)reader.Read();
			}
			else
			{
				second = (char)reader.Read();
				if (first == '\r' && second == '\n')
				{
					current = (char)reader.Read();
				}
				else if (!QuotedPrintableCodec.IsHexDigit(first) || !QuotedPrintableCodec.IsHexDigit(second))
				{
					writer.Write('=');
					writer.Write(first);
					writer.Write(second);
					current = (char)reader.Read();
				}
				else
				{
					stringBuilder.Append(first);
					stringBuilder.Append(second);
					current = (char)reader.Read();
				}
			}
		}
		if (stringBuilder.Length > 0)
		{
			writer.Write(QuotedPrintableCodec.HexToString(stringBuilder.ToString(), encoding.WebName));
		}
		if (current != '\uffff')
		{
			QuotedPrintableCodec.WriteCharacter(current, reader, writer, encoding);
		}
		return false;
	}

	/// <summary>
	/// Writes a line break, CRLF or a lone LF, as CRLF and drops one space directly after it; two
	/// spaces after a break yield one space and no break. The character that follows is handled by
	/// calling back into WriteCharacter or DecodeEscape, so each consecutive break adds a call
	/// level.
	/// </summary>
	private static void WriteCharacter(char current, StreamReader reader, StreamWriter writer, Encoding encoding)
	{
		// The LF of a CRLF pair is consumed only after Peek confirms it; a lone CR is written as
		// is.
		if ((current == '\r' && reader.Peek() == '\n' && reader.Read() == '\n') || current == '\n')
		{
			int next = reader.Read();
			if (next == -1)
			{
				writer.Write('\r');
				writer.Write('\n');
				return;
			}
			if (next == 32)
			{
				int following = reader.Read();
				if (following == -1)
				{
					writer.Write('\r');
					writer.Write('\n');
					return;
				}
				if (following == 32)
				{
					writer.Write(' ');
					return;
				}
				writer.Write('\r');
				writer.Write('\n');
				if (following == '=')
				{
					QuotedPrintableCodec.DecodeEscape('=', reader, writer, encoding);
					return;
				}
				QuotedPrintableCodec.WriteCharacter((char)following, reader, writer, encoding);
				return;
			}
			writer.Write('\r');
			writer.Write('\n');
			if (next == '=')
			{
				QuotedPrintableCodec.DecodeEscape('=', reader, writer, encoding);
				return;
			}
			QuotedPrintableCodec.WriteCharacter((char)next, reader, writer, encoding);
			return;
		}
		writer.Write(current);
	}

	private static bool IsHexDigit(char c)
	{
		return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
	}

	/// <summary>
	/// Strips four table strings, pads an odd length with another, parses each hex pair into a byte
	/// and decodes the bytes with the encoding named by encodingName; e.g. "C3A9" with utf-8 gives
	/// "é". A pair that fails to parse raises CellsException with InvalidData.
	/// </summary>
	private static string HexToString(string hex, string encodingName)
	{
		if (hex == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301243682));
		}
		hex = hex.Replace(StringTable.xjd(-301353964), string.Empty);
		hex = hex.Replace(StringTable.xjd(-301373166), string.Empty);
		hex = hex.Replace(StringTable.xjd(-301423976), string.Empty);
		hex = hex.Replace(StringTable.xjd(-301352415), string.Empty);
		if (hex.Length % 2 != 0)
		{
			hex += StringTable.xjd(-301243701);
		}
		byte[] array = new byte[hex.Length / 2];
		for (int i = 0; i < array.Length; i++)
		{
			try
			{
				array[i] = byte.Parse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
			}
			catch
			{
				throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301243710) + hex + StringTable.xjd(-301243857));
			}
		}
		return Encoding.GetEncoding(encodingName).GetString(array);
	}
}
