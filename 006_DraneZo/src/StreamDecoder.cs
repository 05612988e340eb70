/*
 * Pulls a font data block from an input stream into an in-memory buffer and reads values from it.
 * The constructor can fill the buffer at once; otherwise InflateBlocks must run before any reads.
 * The instance readers and each table reader made by the Create methods work over that same buffer
 * and the font's offset table. The static helpers read big-endian integers, fixed-point numbers
 * and IEEE 754 floats from any stream. Dispose releases the buffer but leaves the input stream to
 * its owner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class StreamDecoder : IDisposable
{
	/// <summary>
	/// offset table of the font
	/// </summary>
	private OffsetTable offsetTable;

	/// <summary>
	/// font file the data belongs to
	/// </summary>
	private FontFile fontFile;

	/// <summary>
	/// input stream
	/// </summary>
	private Stream input;

	/// <summary>
	/// decoded data
	/// </summary>
	private MemoryStream buffer;

	/// <summary>
	/// length of the data block
	/// </summary>
	private int length;

	/// <summary>
	/// Constructors
	/// </summary>
	/// <param name="fontFile"></param>
	/// <param name="stream"></param>
	/// <param name="length">Length of the data block, 31 for chunked data</param>
	/// <param name="preload"></param>
	public StreamDecoder(FontFile fontFile, Stream stream, int length, bool preload)
	{
		this.offsetTable = fontFile.GetOffsetTable();
		this.fontFile = fontFile;
		this.input = stream;
		this.length = length;

		// The buffer starts empty, so IsAtEnd is true until data is inflated or copied in.
		this.buffer = new MemoryStream();
		if (preload)
			InflateBlocks();
	}

	public OffsetTable GetOffsetTable()
	{
		return offsetTable;
	}

	public bool IsAtEnd()
	{
		return this.buffer.Position == this.buffer.Length;
	}

	public MemoryStream GetBuffer()
	{
		return this.buffer;
	}

	public Stream GetInput()
	{
		return this.input;
	}

	/// <summary>
	/// Appends bytes from the input to the decoded data
	/// </summary>
	/// <param name="numberChars"></param>
	public void CopyBlock(int numberChars)
	{
		// Appends at the end and then restores the read position, so unread data stays next in
		// line. A missing input byte is stored as 0xFF, because ReadByte's -1 casts to 255.
		long position = buffer.Position;
		buffer.Seek(0, SeekOrigin.End);
		for (int i = 0; i < numberChars; i++)
		{
			buffer.WriteByte((byte)input.ReadByte());
		}

		buffer.Seek(position, SeekOrigin.Begin);
	}
	
	/// <summary>
	/// Reads the whole data block from the input
	/// </summary>
	public void InflateBlocks()
	{
		int length = this.length;

		// Any length other than 31 is one fixed-size block. An odd length is followed by one pad
		// byte, which is skipped so the input stays on an even boundary.
		if (length != 31)
		{
			for (int i = 0; i < length; i++)
			{
				buffer.WriteByte((byte)input.ReadByte());
			}

			if (length % 2 == 1)
				this.input.ReadByte();
		}
		else
		{
			bool IsCurrentArrayEnded = true;
			while (IsCurrentArrayEnded)
			{
				// Each chunk has a big-endian 16-bit prefix. For example, 0x8003 means three bytes
				// plus a pad byte with more chunks to follow, and 0x0002 means two bytes in the
				// last chunk. A negative prefix means the input ended while the prefix was being
				// read.
				length = ReadUInt16BE(input);
				if (length < 0)
					break;
				// a set high bit means another chunk follows
				if (length >> 15 == 0)
				{
					IsCurrentArrayEnded = false;
				}
				else
				{
					length = length & 0x7FFF; //high bit removed
				}

				for (int i = 0; i < length; i++)
				{
					buffer.WriteByte((byte)input.ReadByte());
				}
				
				if (length % 2 == 1)
				{
					this.input.ReadByte();
				}
			}
		}

		// Rewinds so reads start at the first decoded byte.
		buffer.Seek(0L, SeekOrigin.Begin);
	}

	public ByteReader CreateByteReader()
	{
		return new ByteReader(this.buffer);
	}

	/// <summary>
	/// Readers
	/// </summary>
	public static int ReadUInt16BE(Stream stream)
	{
		int first = stream.ReadByte();
		int second = stream.ReadByte();

		// Big-endian: bytes 0x12 0x34 give 0x1234. If either byte is missing, the result is
		// negative.
		return (first << 8) | second;
	}

	public static byte ReadByte(Stream stream)
	{
		return (byte)stream.ReadByte();
	}

	private static int ExtractSign(long lobitdoubleworddwg, int numBits)
	{
		if ((lobitdoubleworddwg >> (numBits - 1)) == 1)
		{
			return -1;
		}
		return 1;
	}

	public static int ReadUnsigned(Stream stream, int numBits)
	{
		// Widths other than 8, 16, 24 and 32 read nothing and return 0. At 32 bits a set top bit
		// gives a negative int, so 0x80000000 becomes int.MinValue.
		switch (numBits)
		{
			case 8:
				return stream.ReadByte();
			case 16:
				return ReadUInt16BE(stream);
			case 24:
				var highBits = ReadUInt16BE(stream) << 8;
				return highBits | stream.ReadByte();
			case 32:
				var doubleWord = ReadUInt16BE(stream) << 16;
				return doubleWord | ReadUInt16BE(stream);
		}

		return 0;
	}

	public static int ReadSigned(Stream stream, int numBits)
	{
		var value = 0;
		switch (numBits)
		{
			case 8:
				value = stream.ReadByte();
				// The sbyte cast reads the byte as two's complement, so 0xFF becomes -1 while 0x7F
				// stays 127.
				value = (sbyte)value * ExtractSign(value & 0x7F, 8);
				break;
			case 16:
				value = ReadUInt16BE(stream);
				value = (short)value * ExtractSign(value & 0x7FFF, 16);
				break;
			case 24:
				value = ReadUInt16BE(stream) << 8;
				value |= stream.ReadByte();
				// Shifting left and then arithmetically right by 8 copies bit 23 into the top
				// byte, so 0xFFFFFE becomes -2.
				value = (value << 8 >> 8) * ExtractSign(value & 0x7FFFFF, 24);
				break;
			case 32:
				value = ReadUInt16BE(stream) << 16;
				value |= ReadUInt16BE(stream);
				value = value * ExtractSign(value & 0x7FFFFFFF, 32);
				break;
		}

		return value;
	}

	public static char ReadChar(Stream stream, int numBits)
	{
		switch (numBits)
		{
			case 8:
				return (char)stream.ReadByte();
			case 16:
				return (char)ReadUInt16BE(stream);
			default:
				return (char)stream.ReadByte();
		}
	}

	public static double ReadFixed(Stream stream, int numBits)
	{
		var blackLongInt = 0;
		var whiteLongInt = 0;
		var power = 1;
		switch (numBits)
		{
			case 32:
				blackLongInt = ReadSigned(stream, 16);
				whiteLongInt = ReadUnsigned(stream, 16);
				power = 16;
				break;
			case 64:
				blackLongInt = ReadSigned(stream, 32);
				whiteLongInt = ReadUnsigned(stream, 32);
				power = 32;
				break;
		}
		// The integer part is signed and the fraction is unsigned over 2^16 or 2^32. Bytes 00 01
		// 80 00 give 1 + 32768/65536 = 1.5, and FF FF 80 00 give -0.5. The mask keeps a 32-bit
		// fraction with its top bit set positive. Other widths read nothing and return 0.
		return blackLongInt + (whiteLongInt & 0xFFFFFFFFL) / Math.Pow(2, power);
	}

	public static double ReadFloat(Stream stream, int numBits)
	{
		var word = 0;
		var significantBits = 0;
		var sign = 0;
		var fraction = 0L;
		// Decodes IEEE 754 bits by hand. For 0x3FC00000 the sign is 0, the exponent 127 and the
		// fraction 0x400000, so the result is (1 + 0.5) * 2^0 = 1.5. Infinities come back as
		// double.MaxValue or MinValue, zero of either sign as 0, and subnormals use 2^-126 or
		// 2^-1022. Widths other than 32 and 64 return 1 without reading.
		switch (numBits)
		{
			case 32:
				word = ReadUInt16BE(stream);
				sign = word >> 15;
				significantBits = word >> 7 & 0xFF;
				fraction = (word & 0x7F) << 16 | ReadUInt16BE(stream);
				break;
			case 64:
				word = ReadUInt16BE(stream);
				sign = word >> 15;
				significantBits = word >> 4 & 0x7FF;
				fraction = ((long)word & 15) << 48;
				fraction |= (long)ReadUInt16BE(stream) << 32;
				fraction |= (long)ReadUInt16BE(stream) << 16;
				fraction |= (long)ReadUInt16BE(stream);
				break;
		}

		var sign2 = sign == 0 ? 1 : -1;
		var fraction2 = fraction / Math.Pow(2, (numBits == 32) ? 23 : 52);
		if (numBits == 32)
		{
			if ((significantBits == 0xFF) && (fraction != 0L))
			{
				return double.NaN;
			}
			if ((significantBits == 0xFF) && (fraction == 0L))
			{
				return sign == 0
					? Double.MaxValue
					: Double.MinValue;
			}

			if ((significantBits == 0) && (fraction == 0L))
			{
				return 0;
			}

			if ((significantBits > 0) && (significantBits < 0xFF))
			{
				return sign2 * (1 + fraction2) * Math.Pow(2, significantBits - 127);
			}
			if ((significantBits == 0) && (fraction != 0L))
			{
				return sign2 * fraction2 * Math.Pow(2, -126);
			}
		}
		else if (numBits == 64)
		{
			if ((significantBits == 0x7FF) && (fraction != 0L))
			{
				return double.NaN;
			}
			if ((significantBits == 0x7FF) && (fraction == 0L))
			{
				return sign == 0
					? double.MaxValue
					: double.MinValue;
			}
			if ((significantBits == 0) && (fraction == 0L))
			{
				return 0;
			}
			if ((significantBits > 0) && (significantBits < 0x7FF))
			{
				return sign2 * (1 + fraction2) * Math.Pow(2, significantBits - 1023);
			}
			if ((significantBits == 0) && (fraction != 0L))
			{
				return sign2 * fraction2 * Math.Pow(2, -1022);
			}
		}

		return 1;
	}

	private static double CorrectFraction(long lobitdoubleword)
	{
		// Divides the magnitude by 10 until it is at most 1, then restores the sign: 125 becomes
		// 0.125, -40 becomes -0.4 and 10 becomes 1.
		var v = (double)lobitdoubleword;

		var v1 = false;
		if (v < 0)
		{
			v *= -1;
			v1 = true;
		}

		while (v > 1)
		{
			v /= 10;
		}

		if (v1)
		{
			v *= -1;
		}

		return v;
	}

	public byte ReadByte()
	{
		return StreamDecoder.ReadByte(buffer);
	}

	public char ReadChar()
	{
		return ReadChar(this.buffer, 8);
	}
	
	public string ReadString()
	{
		// Reads one length byte, then that many one-byte characters; an empty buffer yields an
		// empty string.
		int length = ReadByteBits();
		char[] symbols = new char[length];

		for (int i = 0; i < length; i++)
			symbols[i] = ReadChar(this.buffer, 8);

		return new string(symbols);
	}

	/// <summary>
	/// Gets the length prefix
	/// </summary>
	/// <returns></returns>
	private int ReadByteBits()
	{
		if (buffer.Length == 0)
			return 0;
		var result = ReadUnsigned(buffer, 8);
		return result;
	}
	
	public PrimaryEncoding ReadPrimaryEncoding()
	{
		PrimaryEncoding encoding = PrimaryEncoding.Unicode;
		// Fresh readers over the shared buffer read the platform id and then two encoding ids, in
		// that order. Unmatched combinations keep Unicode, and platform 1 with ids 0x20 and 0x20
		// gives UnicodeFull.
		int platformId = CreatePlatformReader().ReadPlatformId();
		int first = CreateEncodingReader().ReadEncodingId();
		int second = CreateEncodingReader().ReadEncodingId();
		if (platformId == 0)
		{
			if ((first == 9) && (second == 0x17))
			{
				encoding = PrimaryEncoding.Symbol;
			}
			else if ((first == 12) && (second == 0x34))
			{
				encoding = PrimaryEncoding.Roman;
			}
		}
		else if (platformId == 1)
		{
			if ((first == 0x10) && (second == 0x10))
			{
				encoding = PrimaryEncoding.Unicode;
			}
			else if ((first == 0x20) && (second == 0x20))
			{
				encoding = PrimaryEncoding.UnicodeFull;
			}
		}

		return encoding;
	}

	public SecondaryEncoding ReadSecondaryEncoding()
	{
		// Uses the same platform and id table as ReadPrimaryEncoding but returns the secondary
		// enum.
		SecondaryEncoding encoding = SecondaryEncoding.Unicode;
		int platformId = CreatePlatformReader().ReadPlatformId();
		int first = CreateEncodingReader().ReadEncodingId();
		int second = CreateEncodingReader().ReadEncodingId();
		if (platformId == 0)
		{
			if ((first == 9) && (second == 0x17))
			{
				encoding = SecondaryEncoding.Symbol;
			}
			else if ((first == 12) && (second == 0x34))
			{
				encoding = SecondaryEncoding.Roman;
			}
		}
		else if (platformId == 1)
		{
			if ((first == 0x10) && (second == 0x10))
			{
				encoding = SecondaryEncoding.Unicode;
			}
			else if ((first == 0x20) && (second == 0x20))
			{
				encoding = SecondaryEncoding.UnicodeFull;
			}
		}

		return encoding;
	}

	public BitfieldRecord ReadBitfieldRecord()
	{
		int word = ReadUInt16BE(buffer);
		// Splits the word into bits 12-15, 5-11 and 0-4, so 0x1234 gives high 1, middle 17 and low
		// 20. The font file then builds the record from these values and the buffer.
		int high = word >> 12 & 15;
		int middle = word >> 5 & 127;
		int low = word & 31;
		return fontFile.CreateBitfieldRecord(buffer, high, middle, low);
	}

	public CmapReader CreateCmapReader()
	{
		return new CmapReader(buffer, offsetTable);
	}

	public HeadReader CreateHeadReader()
	{
		return new HeadReader(buffer, offsetTable);
	}

	public PlatformReader CreatePlatformReader()
	{
		return new PlatformReader(buffer, offsetTable);
	}

	public EncodingReader CreateEncodingReader()
	{
		return new EncodingReader(buffer, offsetTable);
	}

	public GlyphReader CreateGlyphReader()
	{
		return new GlyphReader(buffer, offsetTable);
	}

	public PointReader CreatePointReader()
	{
		return new PointReader(buffer, offsetTable);
	}

	public NameReader CreateNameReader()
	{
		return new NameReader(buffer, offsetTable);
	}

	public OsTwoReader CreateOsTwoReader()
	{
		return new OsTwoReader(buffer, offsetTable);
	}

	public TableEntryReader CreateTableEntryReader(TableEntry entry)
	{
		return new TableEntryReader(buffer, offsetTable, entry);
	}

	public string ReadFixedString()
	{
		// Reads bit length / 8 bytes. Append(byte) writes each byte's decimal digits, so bytes
		// 0x41 0x42 give "6566".
		int count = GetOffsetTable().GetBitLength() / 8;
		var builder = new StringBuilder();
		for (int i = 0; i < count; i++)
		{
			builder.Append(this.ReadByte());
		}

		return builder.ToString();
	}

	public PointF[] ReadPoints()
	{
		var points = new List<PointF>();
		// Reads points until the buffer position reaches its length, making a new point reader for
		// each one.
		while (!IsAtEnd())
		{
			points.Add(CreatePointReader().ReadPoint());
		}

		return points.ToArray();
	}

	public void SkipPadding()
	{
	}
	
	public void Dispose()
	{
		Dispose2(true);
	}

	protected void Dispose2(bool disposing)
	{
		if (disposing)
		{
			// The null check makes a second Dispose harmless. After it, members that use the
			// buffer fail, and the input stream is not disposed here.
			if (this.buffer != null)
			{
				this.buffer.Dispose();
				this.buffer = null;
			}
		}
	}
}
