using System;
using System.IO;
using System.Text;

/// <summary>Represents SFNT string</summary>
/// <remarks>Represents SFNT string</remarks>
internal class TtfTable : BoundedCursor
{
	/// <summary>
	/// Volatile so a thread that sees the checksum marked valid also sees the stored checksum; a
	/// stale read only makes it recompute.
	/// </summary>
	private volatile bool checksumValid;

	private long checksum;

	/// <summary>
	/// Stored as start/end pairs of offsets; when the array length is odd, the last start runs to
	/// the end of the data.
	/// </summary>
	private volatile int[] checksumRanges;

	private Object lockObject = new Object();

	protected TtfTable(SourceStream dataFile) : base(dataFile)
	{
	}

	protected TtfTable(TtfTable buf, int bufferOffset) : base(buf, bufferOffset)
	{
	}

	protected TtfTable(TtfTable buf, int bufferOffset, int bufferLength)
		: base(buf, bufferOffset, bufferLength)
	{
	}

	/// <summary>
	/// Wraps the array in a stream and reads it in place as a table.
	/// </summary>
	public static TtfTable FromBytes(byte[] data)
	{
		return new TtfTable(new ByteArrayStream(data));
	}

	public override BoundedCursor Subrange(int offset, int length)
	{
		// Rejects negative offsets and ranges past the end before making the view, so sub-tables
		// never reach outside their parent.
		if (offset < 0 || offset + length > AvailableCapacity())
		{
			throw new IndexOutOfRangeException(StringDecoder.GetString(1905185778));
		}
		return new TtfTable(this, offset, length);
	}

	public override BoundedCursor Subrange(int offset)
	{
		if (offset < 0 || offset > AvailableCapacity())
		{
			throw new IndexOutOfRangeException(StringDecoder.GetString(1905185778));
		}
		return new TtfTable(this, offset);
	}

	public string Describe(int length)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(StringDecoder.GetString(1905184810));
		stringBuilder.Append(AvailableBytes().ToString());
		stringBuilder.Append(StringDecoder.GetString(1905185824));
		stringBuilder.Append(Checksum().ToString());
		stringBuilder.Append(StringDecoder.GetString(1905185836));
		stringBuilder.Append(source.ekj(ToAbsolute(0), ClampToLimit(0, length)));
		return stringBuilder.ToString();
	}

	public string Describe()
	{
		return this.Describe(0);
	}

	/// <summary>Computes checksum of the SFNT string</summary>
	/// <remarks>Computes checksum of the SFNT string</remarks>
	/// <returns>Checksum</returns>
	public long Checksum()
	{
		// Lazily computed; any change to the ranges clears the flag so the next call sums again.
		if (!checksumValid)
		{
			ComputeChecksum();
		}
		return checksum;
	}

	/// <summary>
	/// Rechecks the flag because another caller may have finished the sum after this caller's first
	/// check.
	/// </summary>
	private void ComputeChecksum()
	{
		if (checksumValid)
		{
			return;
		}
		long num = 0L;
		if (checksumRanges == null)
		{
			num = SumRange(0, AvailableBytes());
		}
		else
		{
			for (int i = 0; i < checksumRanges.Length; i += 2)
			{
				int num2 = checksumRanges[i];
				// For an odd-length array the last entry has no partner, so its range ends at the
				// data length; with { 0, 8, 12 } the sum covers 0..8 and 12..end.
				int num3 = ((i == checksumRanges.Length + -1) ? AvailableBytes() : checksumRanges[i + 1]);
				num += SumRange(num2, num3);
			}
		}
		// Keeps only the low 32 bits, as a wrapping 32-bit sum; a carry past bit 31 is dropped.
		checksum = num & 0xFFFFFFFFL;
		checksumValid = true;
	}

	private long SumRange(int start, int end)
	{
		long num = 0L;
		// Adds whole big-endian 32-bit words while four bytes remain before end; start should be
		// 4-aligned for the tail step below to line up.
		for (int i = start; i <= end - 4; i += 4)
		{
			num += ReadUInt32(i);
		}
		// Rounds end down to a multiple of 4; the 1 to 3 bytes after it are summed as one word
		// padded with zero bytes, so a tail AB CD becomes 0xABCD0000.
		int num2 = end & -4;
		if (num2 < end)
		{
			int num3 = ReadByte(num2);
			int num4 = ((num2 + 1 < end) ? ReadByte(num2 + 1) : 0);
			int num5 = ((num2 + 2 < end) ? ReadByte(num2 + 2) : 0);
			num += num3 << 24 | num4 << 16 | num5 << 8;
		}
		return num;
	}

	/// <summary>Sets checksum ranges</summary>
	/// <remarks>Sets checksum ranges</remarks>
	/// <param name="ranges">The ranges</param>
	public void SetWords(int[] ranges)
	{
		// Copies the caller's array so later changes to it cannot alter the ranges; null or empty
		// goes back to summing the whole table.
		if (ranges != null && ranges.Length != 0)
		{
			checksumRanges = new int[ranges.Length];
			Array.Copy(ranges, checksumRanges, ranges.Length);
		}
		else
		{
			checksumRanges = null;
		}
		// Any change to the ranges makes the cached sum stale.
		checksumValid = false;
	}

	/// <summary>Retrieves checksum ranges</summary>
	/// <remarks>Retrieves checksum ranges</remarks>
	/// <returns>Array of ranges. If no ranges are set, returns empty array.</returns>
	public int[] GetWords()
	{
		// Returns a copy so callers cannot change the stored ranges, and an empty array rather
		// than null when none are set.
		if (checksumRanges != null && checksumRanges.Length != 0)
		{
			int[] array = new int[checksumRanges.Length];
			Array.Copy(checksumRanges, array, checksumRanges.Length);
			return array;
		}
		return new int[0];
	}

	/// <summary>Retrieves an unsigned byte in the SFNT string at the given offset.</summary>
	/// <remarks>Retrieves an unsigned byte in the SFNT string at the given offset.</remarks>
	/// <param name="offset">Offset of the byte</param>
	/// <returns>Value of the byte</returns>
	public int ReadByte(int offset)
	{
		int value = source.ekb(ToAbsolute(offset));
		// A negative result from the source means the offset is past the data, so it becomes an
		// exception rather than a value.
		if (value < 0)
		{
			throw new IndexOutOfRangeException(StringDecoder.GetString(1905185845) + string.Format(StringDecoder.GetString(1905184831), offset));
		}
		return value;
	}

	/// <summary>Retrieves a signed byte in the SFNT string at the given offset.</summary>
	/// <remarks>Retrieves a signed byte in the SFNT string at the given offset.</remarks>
	/// <param name="offset">Offset of the byte</param>
	/// <returns>Value of the byte</returns>
	public int ReadSByte(int offset)
	{
		int value = source.ekb(ToAbsolute(offset));
		if (value < 0)
		{
			throw new IndexOutOfRangeException(StringDecoder.GetString(1905185845) + string.Format(StringDecoder.GetString(1905184831), offset));
		}
		// Casting through sbyte sign-extends, so 0xFF gives -1.
		return (sbyte)value;
	}

	/// <summary>Reads bytes of the SFNT string at the given offset into a part of the buffer.</summary>
	/// <remarks>Reads bytes of the SFNT string at the given offset into a part of the buffer.</remarks>
	/// <param name="offset">Source offset</param>
	/// <param name="buffer">Target buffer</param>
	/// <param name="start">Start index in the buffer</param>
	/// <param name="length">Length of the part of the buffer to fill</param>
	/// <returns>Total bytes read from SFNT string</returns>
	public int ReadBytes(int offset, byte[] buffer, int start, int length)
	{
		// The length is clamped to the table limit, so fewer bytes than asked may be read; the
		// return value gives the count.
		return source.ekb(ToAbsolute(offset), buffer, start, ClampToLimit(offset, length));
	}

	/// <summary>Retrieves unsigned byte in the SFNT string at the given offset.</summary>
	/// <remarks>Retrieves unsigned byte in the SFNT string at the given offset.</remarks>
	/// <param name="offset">Offset of the byte</param>
	/// <returns>Value of the byte</returns>
	public int ReadUInt8(int offset)
	{
		return ReadByte(offset);
	}

	/// <summary>Retrieves unsigned short in the SFNT string at the given offset.</summary>
	/// <remarks>Retrieves unsigned short in the SFNT string at the given offset.</remarks>
	/// <param name="offset">Offset of the short</param>
	/// <returns>Value of the short</returns>
	public int ReadUInt16(int offset)
	{
		return 0xFFFF & (ReadByte(offset) << 8 | ReadByte(offset + 1));
	}

	/// <summary>Retrieves signed short in the SFNT string at the given offset.</summary>
	/// <remarks>Retrieves signed short in the SFNT string at the given offset.</remarks>
	/// <param name="offset">Offset of the short</param>
	/// <returns>Value of the short</returns>
	public int ReadInt16(int offset)
	{
		// Only the high byte is read signed; the short cast then fixes the sign, so bytes FF FE
		// give -2.
		return (short)(ReadSByte(offset) << 8 | ReadByte(offset + 1));
	}

	/// <summary>Retrieves unsigned int24 in the SFNT string at the given offset.</summary>
	/// <remarks>Retrieves unsigned int24 in the SFNT string at the given offset.</remarks>
	/// <param name="offset">Offset of the byte</param>
	/// <returns>Value of the 3-byte unsigned integer</returns>
	public int ReadUInt24(int offset)
	{
		return 0xFFFFFF & (ReadByte(offset) << 16 | ReadByte(offset + 1) << 8 | ReadByte(offset + 2));
	}

	/// <summary>Retrieves unsigned int32 in the SFNT string at the given offset.</summary>
	/// <remarks>Retrieves unsigned int32 in the SFNT string at the given offset.</remarks>
	/// <param name="offset">Offset of the byte</param>
	/// <returns>Value of the 4-byte unsigned integer</returns>
	public long ReadUInt32(int offset)
	{
		// The mask turns the int result, negative when the top byte is 0x80 or more, into its
		// unsigned long value.
		return 0xFFFFFFFFL & (ReadByte(offset) << 24 | ReadByte(offset + 1) << 16 | ReadByte(offset + 2) << 8 | ReadByte(offset + 3));
	}

	/// <summary>
	/// Retrieves signed int32 in the SFNT string at the given offset and validates that the value is not negative.
	/// </summary>
	/// <remarks>
	/// Retrieves signed int32 in the SFNT string at the given offset and validates that the value is not negative.
	/// </remarks>
	/// <param name="offset">Offset of the byte</param>
	/// <returns>Non-negative signed integer</returns>
	public int ReadInt32Checked(int offset)
	{
		long num = ReadUInt32(offset);
		// A set top bit would turn negative when cast to int, so such values are rejected instead.
		if ((num & 0x80000000L) == 2147483648L)
		{
			throw new ArithmeticException(StringDecoder.GetString(1905185906));
		}
		return (int)num;
	}

	/// <summary>Retrieves little-endian unsigned int32 in the SFNT string at the given offset.</summary>
	/// <remarks>Retrieves little-endian unsigned int32 in the SFNT string at the given offset.</remarks>
	/// <param name="offset">Offset of the byte</param>
	/// <returns>Value of the 4-byte unsigned integer</returns>
	public long ReadUInt32LittleEndian(int offset)
	{
		return 0xFFFFFFFFL & (ReadByte(offset) | ReadByte(offset + 1) << 8 | ReadByte(offset + 2) << 16 | ReadByte(offset + 3) << 24);
	}

	public int ReadInt32(int i)
	{
		// The top byte is read signed, so the result carries the sign of the big-endian 32-bit
		// value.
		return ReadSByte(i) << 24 | ReadByte(i + 1) << 16 | ReadByte(i + 2) << 8 | ReadByte(i + 3);
	}

	public int ReadFixed(int offset)
	{
		return ReadInt32(offset);
	}

	public long ReadUInt64(int offset)
	{
		// ReadUInt32 returns a long, so the shift by 32 keeps the high word; bit 63 set gives a
		// negative long.
		return ReadUInt32(offset) << 32 | ReadUInt32(offset + 4);
	}

	public int ReadUnsupported(int i)
	{
		throw new NotSupportedException();
	}

	public int ReadFWord(int offset)
	{
		return ReadInt16(offset);
	}

	public int ReadUFWord(int offset)
	{
		return ReadUInt16(offset);
	}

	public int WriteTo(StreamWriter stream)
	{
		return source.ekh(stream, ToAbsolute(0), AvailableBytes());
	}

	public int WriteTo(nx stream)
	{
		return source.ekh(stream.ToAbsolute(0), stream.source, ToAbsolute(0), AvailableBytes());
	}

	/// <summary>
	/// Binary search over records sorted by range: start values at startTable and end values at
	/// offset, each read as UInt16 with its own stride. Returns the index of the record whose start
	/// &lt;= key &lt;= end, or -1; zero records also give -1.
	/// </summary>
	public int BinarySearch(int startTable, int startRecordSize, int offset, int endRecordSize, int records, int key)
	{
		int num;
		int num2 = (num = 0);
		int num3 = records;
		while (num3 != num)
		{
			num2 = (num3 + num) / 2;
			int num4 = ReadUInt16(startTable + num2 * startRecordSize);
			if (key < num4)
			{
				num3 = num2;
				continue;
			}
			int num5 = ReadUInt16(offset + num2 * endRecordSize);
			if (key > num5)
			{
				num = num2 + 1;
				continue;
			}
			return num2;
		}
		return -1;
	}

	/// <summary>
	/// As the search above but with 32-bit values, so a value with the top bit set throws rather
	/// than comparing.
	/// </summary>
	public int BinarySearchInt32(int startTable, int startRecordSize, int offset, int endRecordSize, int records, int key)
	{
		int num;
		int num2 = (num = 0);
		int num3 = records;
		while (num3 != num)
		{
			num2 = (num3 + num) / 2;
			int num4 = ReadInt32Checked(startTable + num2 * startRecordSize);
			if (key < num4)
			{
				num3 = num2;
				continue;
			}
			int num5 = ReadInt32Checked(offset + num2 * endRecordSize);
			if (key > num5)
			{
				num = num2 + 1;
				continue;
			}
			return num2;
		}
		return -1;
	}

	/// <summary>
	/// Exact-match search over UInt16 keys at baseOffset with stride recordLength; firstOffset is
	/// the record count. Returns the index or -1.
	/// </summary>
	public int BinarySearch(int baseOffset, int recordLength, int firstOffset, int key)
	{
		int num;
		int num2 = (num = 0);
		int num3 = firstOffset;
		while (num3 != num)
		{
			num2 = (num3 + num) / 2;
			int num4 = ReadUInt16(baseOffset + num2 * recordLength);
			if (key < num4)
			{
				num3 = num2;
				continue;
			}
			if (key > num4)
			{
				num = num2 + 1;
				continue;
			}
			return num2;
		}
		return -1;
	}
}
