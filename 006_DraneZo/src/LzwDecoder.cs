/*
 * Decodes ASCII85 (base-85) text from the wrapped stream into bytes, one group at a time. ReadByte
 * serves bytes from a four-byte buffer and refills it through DecodeGroup, and Read builds on
 * ReadByte. Source lines are counted and exposed by GetLineNumber, and IsEnabled and Flush look
 * for or consume the '~>' end marker.
 */
using DraneZo;
using System.IO;

internal sealed class LzwDecoder : BufferedStreamBase, IDecodeFilter, IFlagProvider
{
	/// <summary>
	/// Set once '~&gt;' has been read; after that, ReadByte returns -1 as soon as the buffer is
	/// drained.
	/// </summary>
	private bool endOfData;

	/// <summary>
	/// position and count bound the valid part of decodedBytes; position &gt;= count means a refill
	/// is needed.
	/// </summary>
	private int position;

	private int count;

	private int lineNumber;

	/// <summary>
	/// Holds the previous character within the current group, so that CR followed by LF counts as
	/// one line.
	/// </summary>
	private int previousChar;

	private int[] decodedBytes = new int[4];

	private int[] group = new int[5];

	public LzwDecoder(Stream stream)
		: base(stream)
	{
		position = 0;
		count = 0;
		endOfData = false;
		previousChar = -1;
		lineNumber = 1;
	}

	public override int ReadByte()
	{
		if (position >= count)
		{
			if (endOfData)
			{
				return -1;
			}
			// DecodeGroup returns -1 when no digits were left before the end marker, and that ends
			// the stream.
			count = DecodeGroup();
			if (count < 0)
			{
				return -1;
			}
			position = 0;
		}
		int result = decodedBytes[position];
		position++;
		return result;
	}

	public override int Read(byte[] buffer, int offset, int length)
	{
		int num = 0;
		for (int i = 0; i < length; i++)
		{
			int num2 = ReadByte();
			if (num2 == -1)
			{
				break;
			}
			num++;
			buffer[offset + i] = (byte)num2;
		}
		return num;
	}

	public int GetLineNumber()
	{
		return lineNumber;
	}

	/// <summary>
	/// Reads up to five base-85 digits, skipping whitespace, and returns how many bytes they decode
	/// to. A full group gives 4 bytes, and 'z' gives four zero bytes. A final partial group of n
	/// digits is padded and gives n-1 bytes, so two digits give one byte.
	/// </summary>
	private int DecodeGroup()
	{
		int num = 0;
		int num2 = -1;
		while (!endOfData && num < 5)
		{
			previousChar = num2;
			num2 = base.ReadByte();
			switch (num2)
			{
			// Running out of input before the end marker is an error.
			case -1:
				throw new jof(StringTable5.Lookup(-844230256));
			case 122:
				decodedBytes[0] = (decodedBytes[1] = (decodedBytes[2] = (decodedBytes[3] = 0)));
				return 4;
			case 126:
				if (base.ReadByte() != 62)
				{
					throw new jof(StringTable5.Lookup(-844230076));
				}
				endOfData = true;
				break;
			case 0:
			case 9:
			case 12:
			case 32:
				break;
			case 13:
				lineNumber++;
				break;
			case 10:
				// An LF right after a CR belongs to the same line break, so only a lone LF counts.
				if (previousChar != 13)
				{
					lineNumber++;
				}
				break;
			default:
				group[num++] = num2;
				break;
			}
		}
		if (num > 0)
		{
			// Shifts the digits to 0..84 by subtracting 33 ('!'), and fills the missing positions
			// with 84 so that the truncated bytes come out right.
			for (int i = 0; i < group.Length; i++)
			{
				if (i >= num)
				{
					group[i] = 84;
					continue;
				}
				group[i] -= 33;
			}
			// Combines the five digits as one base-85 number, keeps the low 32 bits, and splits
			// them big-endian into decodedBytes.
			long num4 = (group[0] * FontMetricConstants.MaxSize + group[1] * FontMetricConstants.LargeSize + group[2] * FontMetricConstants.BaseSize + group[3] * 85L + group[4]) & 0xFFFFFFFFL;
			decodedBytes[0] = (int)((num4 >> 24) & 0xFF);
			decodedBytes[1] = (int)((num4 >> 16) & 0xFF);
			decodedBytes[2] = (int)((num4 >> 8) & 0xFF);
			decodedBytes[3] = (int)(num4 & 0xFF);
		}
		return num - 1;
	}

	/// <summary>
	/// Delegates when the wrapped stream also provides the flag. Otherwise it calls FaTgysNlo3qJ(4)
	/// and scans up to four bytes, ignoring CR and LF. It calls LFBIS4Ddr3S7La3f8 if '~&gt;' starts
	/// within the first three, and nUfi7bHwExqranFU5z6ZH otherwise. Every path that neither
	/// delegates nor throws returns true.
	/// </summary>
	public bool IsEnabled()
	{
		if (cujv is IFlagProvider)
		{
			return ((IFlagProvider)cujv).IsEnabled();
		}
		if (endOfData)
		{
			return true;
		}
		((BufferedStreamBase)cujv).FaTgysNlo3qJ(4);
		int num = -1;
		for (int i = 0; i < 4; i++)
		{
			switch (num = base.ReadByte())
			{
			case 13:
			case 10:
				i--;
				break;
			case 126:
				if (i < 3)
				{
					if (base.ReadByte() != 62)
					{
						throw new jof(StringTable5.Lookup(-844230076));
					}
					((BufferedStreamBase)cujv).LFBIS4Ddr3S7La3f8();
					return true;
				}
				break;
			}
		}
		((BufferedStreamBase)cujv).nUfi7bHwExqranFU5z6ZH();
		return true;
	}

	public override void Flush()
	{
		// Drains the decoded data until the end marker has been read. The wrapped stream is then
		// flushed only if it provides the flag.
		while (true)
		{
			if (endOfData)
			{
				if (cujv is IFlagProvider)
				{
					cujv.Flush();
				}
				break;
			}
			ReadByte();
		}
	}
}
