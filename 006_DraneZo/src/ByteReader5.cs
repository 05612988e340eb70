/*
 * Decodes text of hexadecimal digit pairs from a wrapped stream into bytes. ReadByte asks
 * ReadHexDigit for two digits per byte, and ReadHexDigit skips whitespace, counts line breaks and
 * stops at a '>' character or at the end of the stream. Once either end is seen, the shared
 * endReached flag makes every later ReadByte return -1. With ignoreErrors set, a missing end
 * marker and invalid characters are passed over instead of throwing ReadException2.
 */
using System.IO;

internal sealed class ByteReader5 : StreamBase, IFlagHolder
{
	private bool ignoreErrors;

	/// <summary>
	/// Set by ReadHexDigit on '&gt;' or end of input; once set, ReadByte stops reading.
	/// </summary>
	private bool endReached;

	/// <summary>
	/// Last skipped character, kept so an LF that follows a CR is not counted as a second line
	/// break.
	/// </summary>
	private int previousChar;

	private int lineNumber;

	public ByteReader5(Stream stream, bool ignoreErrors)
		: base(stream)
	{
		this.ignoreErrors = ignoreErrors;
		endReached = false;
		previousChar = -1;
		lineNumber = 1;
	}

	public override int ReadByte()
	{
		// Combines two digits as high and low nibble, e.g. "4f" gives (4 << 4) | 15 = 0x4F = 79.
		// If the end comes right after a first digit, the low nibble becomes 0, so "A>" yields
		// 0xA0.
		int result;
		int num7;
		int num8;
		if (endReached)
		{
			result = -1;
		}
		else
		{
			num8 = ReadHexDigit();
			if (num8 == -1)
			{
				result = -1;
			}
			else
			{
				num7 = ReadHexDigit();
				if (num7 == -1)
				{
					num7 = 0;
				}
				int num9 = ((num8 << 4) | num7) & 0xFF;
				result = num9;
			}
		}
		return result;
	}

	public int GetLineNumber()
	{
		int result = lineNumber;
		return result;
	}

	/// <summary>
	/// Returns the value 0 to 15 of the next ASCII hex digit, or -1 at the end. Whitespace and line
	/// breaks are consumed in the loop.
	/// </summary>
	private int ReadHexDigit()
	{
		while (true)
		{
			int current = base.ReadByte();
			if (current >= 48 && current <= 57)
			{
				return current - 48;
			}
			if (current >= 65 && current <= 70)
			{
				return current - 55;
			}
			if (current >= 97 && current <= 102)
			{
				return current - 87;
			}
			switch (current)
			{
			case -1:
				endReached = true;
				if (!ignoreErrors)
				{
					throw new ReadException2(StringDecoder2.GetString(1581235924));
				}
				return -1;
			case 62:
				endReached = true;
				return -1;
			case 0:
			case 9:
			case 12:
			case 32:
				previousChar = current;
				break;
			// LF counts as a new line only when it does not follow a CR, so CRLF advances the
			// count once.
			case 10:
				if (previousChar != 13)
				{
					lineNumber++;
				}
				previousChar = current;
				break;
			case 13:
				lineNumber++;
				previousChar = current;
				break;
			default:
				if (!ignoreErrors)
				{
					throw new ReadException2(StringDecoder2.GetString(1581235851) + current.ToString() + StringDecoder2.GetString(1581235863));
				}
				previousChar = current;
				break;
			}
		}
	}

	/// <summary>
	/// Defers to the wrapped stream when it is also an IFlagHolder; otherwise reports whether this
	/// reader has hit its end.
	/// </summary>
	public bool IsEnabled()
	{
		bool result = ((!(cebc is IFlagHolder)) ? endReached : ((IFlagHolder)cebc).IsEnabled());
		return result;
	}
}
