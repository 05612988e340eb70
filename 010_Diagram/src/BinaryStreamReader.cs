/*
 * Reads primitive values, characters and length-prefixed strings from a StreamBase, decoding text
 * with a UTF-8 decoder. Numeric reads go through FillBuffer into the shared buffer and then
 * assemble the bytes in a fixed order for each type. ReadSingle and ReadDouble instead reorder the
 * bytes into a scratch array and hand it to a reused BinaryReader over a MemoryStream. When the
 * source is a MemoryByteSource, ReadInt32 and the multi-char read take a direct path on that
 * object. Close or Dispose drops the stream and buffers, after which EnsureOpen throws from the
 * methods that call it.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;

internal sealed class BinaryStreamReader : IDisposable
{
	/// <summary>
	/// Source of all bytes; it is set to null on dispose, and EnsureOpen treats null as closed.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private StreamBase stream;

	/// <summary>
	/// Holds the bytes of one numeric read; the constructor sizes it to at least 16 so that
	/// ReadDecimal's 16-byte fill fits.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] buffer;

	/// <summary>
	/// Keeps state between GetChars calls, so a multi-byte sequence split across reads still
	/// decodes.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Decoder decoder;

	/// <summary>
	/// A 128-byte staging area for string and char reads, created on first use.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] charBytes;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private char[] singleChar;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private char[] charBuffer;

	/// <summary>
	/// The largest number of chars that 128 bytes can decode to; ReadString sizes charBuffer from
	/// it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int maxCharsSize;

	/// <summary>
	/// True only for UnicodeEncoding; it makes char reads request two bytes per char.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool twoBytesPerChar;

	/// <summary>
	/// Set once in the constructor; it enables the direct paths in InternalReadChars and ReadInt32.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isMemorySource;

	/// <summary>
	/// A 16-byte array reused by ReadSingle, ReadDouble and ReadDecimal to reorder bytes.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] scratchBuffer;

	/// <summary>
	/// Created together with conversionReader on the first GetReaderFor call and reused afterwards.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private MemoryStream conversionStream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private BinaryReader conversionReader;

	/// <summary>
	/// All text reads use a new UTF8Encoding.
	/// </summary>
	public BinaryStreamReader(StreamBase input)
		: this(input, new UTF8Encoding())
	{
	}

	/// <summary>
	/// Rejects null arguments and unreadable streams before any field is set.
	/// </summary>
	private BinaryStreamReader(StreamBase input, Encoding encoding)
	{
		if (input == null)
		{
			throw new ArgumentNullException();
		}
		if (encoding == null)
		{
			throw new ArgumentNullException();
		}
		if (!input.CanRead())
		{
			throw new ArgumentException();
		}
		stream = input;
		decoder = encoding.GetDecoder();
		maxCharsSize = encoding.GetMaxCharCount(128);
		int i = encoding.GetMaxByteCount(1);
		// The floor of 16 keeps buffer large enough for FillBuffer(16) in ReadDecimal, even when
		// one char needs fewer bytes.
		if (i < 16)
		{
			i = 16;
		}
		buffer = new byte[i];
		charBuffer = null;
		charBytes = null;
		twoBytesPerChar = encoding is UnicodeEncoding;
		isMemorySource = stream is MemoryByteSource;
	}

	public StreamBase GetBaseStream()
	{
		return stream;
	}

	public void Close()
	{
		this.Dispose(true);
	}

	/// <summary>
	/// The field is nulled before __n28450aab4b9b2bfb7f6fcfe9 is called on the old stream, so the
	/// reader already counts as closed during that call. The buffers are released whether or not
	/// disposing is true.
	/// </summary>
	private void Dispose(bool disposing)
	{
		if (disposing)
		{
			StreamBase oldStream = stream;
			stream = null;
			if (oldStream != null)
			{
				oldStream.__n28450aab4b9b2bfb7f6fcfe9();
			}
		}
		stream = null;
		buffer = null;
		decoder = null;
		charBytes = null;
		singleChar = null;
		charBuffer = null;
	}

	void IDisposable.Dispose()
	{
		this.Dispose(true);
	}

	/// <summary>
	/// Non-seekable streams yield -1 without reading. Otherwise the position is saved before Read
	/// and passed to SetLength2 afterwards.
	/// </summary>
	public int PeekChar()
	{
		EnsureOpen();
		if (!stream.CanSeek())
		{
			return -1;
		}
		long num = stream.Position();
		int result = Read();
		stream.SetLength2(num);
		return result;
	}

	public int Read()
	{
		EnsureOpen();
		return InternalReadOneChar();
	}

	public bool ReadBoolean()
	{
		FillBuffer(1);
		return buffer[0] != 0;
	}

	/// <summary>
	/// Calls the single-byte read directly and throws a plain Exception when it returns -1.
	/// </summary>
	public byte ReadByte()
	{
		EnsureOpen();
		int num = stream.__nf404a05dce3c0057b28316f7();
		if (num == -1)
		{
			throw new Exception();
		}
		return (byte)num;
	}

	public sbyte ReadSByte()
	{
		FillBuffer(1);
		return (sbyte)buffer[0];
	}

	/// <summary>
	/// Throws when Read reports -1 at the end of the stream.
	/// </summary>
	public char ReadChar()
	{
		int num = Read();
		if (num == -1)
		{
			throw new Exception();
		}
		return (char)num;
	}

	/// <summary>
	/// The sign comes from bit 31 of flags and the scale from bits 16 to 23. For example, flags
	/// 0x80020000 with lo 12345 give -123.45. The decimal constructor throws for scales above 28.
	/// </summary>
	private static decimal ToDecimal(int lo, int mid, int hi, int flags)
	{
		bool isNegative = (flags & int.MinValue) != 0;
		byte scale = (byte)(flags >> 16);
		return new decimal(lo, mid, hi, isNegative, scale);
	}

	/// <summary>
	/// Builds four little-endian 32-bit words from bytes 0-3, 4-7, 8-11 and 12-15 as lo, mid, hi
	/// and flags, so the array needs at least 16 bytes.
	/// </summary>
	internal static decimal ToDecimal(byte[] bytes)
	{
		int lo = (int)bytes[0] | ((int)bytes[1] << 8) | ((int)bytes[2] << 16) | ((int)bytes[3] << 24);
		int mid = (int)bytes[4] | ((int)bytes[5] << 8) | ((int)bytes[6] << 16) | ((int)bytes[7] << 24);
		int hi = (int)bytes[8] | ((int)bytes[9] << 8) | ((int)bytes[10] << 16) | ((int)bytes[11] << 24);
		int flags = (int)bytes[12] | ((int)bytes[13] << 8) | ((int)bytes[14] << 16) | ((int)bytes[15] << 24);
		return BinaryStreamReader.ToDecimal(lo, mid, hi, flags);
	}

	/// <summary>
	/// Reads a 7-bit-encoded byte length, then decodes in chunks of at most 128 bytes; a length of
	/// 300 reads 128, 128 and 44. When the first chunk holds the whole string it returns without a
	/// StringBuilder. A zero-byte read before the length is reached throws.
	/// </summary>
	public string ReadString()
	{
		EnsureOpen();
		int num = Read7BitEncodedInt();
		if (num < 0)
		{
			throw new IOException();
		}
		if (num == 0)
		{
			return string.Empty;
		}
		if (charBytes == null)
		{
			charBytes = new byte[128];
		}
		if (charBuffer == null)
		{
			charBuffer = new char[maxCharsSize];
		}
		StringBuilder stringBuilder = null;
		int num2 = 0;
		int num3;
		do
		{
			int num4 = num - num2;
			if (num4 > 128)
			{
				num4 = 128;
			}
			num3 = stream.Read2(charBytes, 0, num4);
			if (num3 == 0)
			{
				throw new Exception();
			}
			int num5 = decoder.GetChars(charBytes, 0, num3, charBuffer, 0);
			if (num2 == 0 && num3 == num)
			{
				return new string(charBuffer, 0, num5);
			}
			if (stringBuilder == null)
			{
				stringBuilder = new StringBuilder(num);
			}
			stringBuilder.Append(charBuffer, 0, num5);
			num2 += num3;
		}
		while (num2 < num);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// The argument checks run before EnsureOpen, so a closed reader still reports bad arguments
	/// first.
	/// </summary>
	public int Read(char[] chars, int index, int count)
	{
		if (chars == null)
		{
			throw new ArgumentNullException(StringTable.GetString2(-231418504), StringTable.GetString2(-231418509));
		}
		if (index < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (chars.Length - index < count)
		{
			throw new ArgumentException();
		}
		EnsureOpen();
		return InternalReadChars(chars, index, count);
	}

	/// <summary>
	/// Fills chars from index until count chars are decoded or the source yields no bytes, and
	/// returns the number decoded. Each round asks for as many bytes as chars are still wanted,
	/// doubled for two-byte encodings and capped at 128. With UTF-8 a multi-byte char leaves fewer
	/// chars than bytes, so the loop repeats.
	/// </summary>
	private int InternalReadChars(char[] chars, int index, int count)
	{
		int num = 0;
		int num2 = 0;
		int num3 = count;
		if (charBytes == null)
		{
			charBytes = new byte[128];
		}
		while (num3 > 0)
		{
			num2 = num3;
			if (twoBytesPerChar)
			{
				num2 <<= 1;
			}
			if (num2 > 128)
			{
				num2 = 128;
			}
			// A MemoryByteSource supplies a start from vfo(), a byte count from vfo(num2), and the
			// array vfn() returns, which is decoded in place without copying into charBytes.
			if (isMemorySource)
			{
				MemoryByteSource source = (MemoryByteSource)(object)stream;
				int num4 = source.vfo();
				num2 = source.vfo(num2);
				if (num2 == 0)
				{
					// Returns the count of chars decoded so far once no bytes remain.
					return count - num3;
				}
				num = decoder.GetChars(source.vfn(), num4, num2, chars, index);
			}
			else
			{
				num2 = stream.Read2(charBytes, 0, num2);
				if (num2 == 0)
				{
					return count - num3;
				}
				num = decoder.GetChars(charBytes, 0, num2, chars, index);
			}
			num3 -= num;
			index += num;
		}
		return count;
	}

	/// <summary>
	/// Feeds one byte per round to the decoder (two for a two-byte encoding) until it yields a
	/// char, so a three-byte UTF-8 sequence takes three rounds. A result of -1 means no byte was
	/// available at the start of a round.
	/// </summary>
	private int InternalReadOneChar()
	{
		int num = 0;
		int num2 = 0;
		long num4 = 0L;
		// Remembers where the read began so that a decoding failure can move the stream back.
		if (stream.CanSeek())
		{
			num4 = stream.Position();
		}
		if (charBytes == null)
		{
			charBytes = new byte[128];
		}
		if (singleChar == null)
		{
			singleChar = new char[1];
		}
		while (num == 0)
		{
			num2 = ((!twoBytesPerChar) ? 1 : 2);
			int num5 = stream.__nf404a05dce3c0057b28316f7();
			charBytes[0] = (byte)num5;
			if (num5 == -1)
			{
				num2 = 0;
			}
			if (num2 == 2)
			{
				num5 = stream.__nf404a05dce3c0057b28316f7();
				charBytes[1] = (byte)num5;
				// If the second byte is missing, the first one is still decoded on its own.
				if (num5 == -1)
				{
					num2 = 1;
				}
			}
			if (num2 == 0)
			{
				return -1;
			}
			try
			{
				num = decoder.GetChars(charBytes, 0, num2, singleChar, 0);
			}
			catch
			{
				if (stream.CanSeek())
				{
					// Moves by the difference between the saved and current positions, then
					// rethrows the decoder's exception.
					stream.Seek2(num4 - stream.Position(), 1);
				}
				throw;
			}
		}
		return singleChar[0];
	}

	/// <summary>
	/// Returns a shorter array when the stream ends early. BlockCopy counts bytes, hence 2 * num
	/// for two-byte chars.
	/// </summary>
	public char[] ReadChars(int count)
	{
		EnsureOpen();
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		char[] array = new char[count];
		int num = InternalReadChars(array, 0, count);
		if (num != count)
		{
			char[] array2 = new char[num];
			Buffer.BlockCopy(array, 0, array2, 0, 2 * num);
			array = array2;
		}
		return array;
	}

	/// <summary>
	/// Makes a single Read2 call, so it may return fewer than count bytes.
	/// </summary>
	public int Read(byte[] bytes, int index, int count)
	{
		if (bytes == null)
		{
			throw new ArgumentNullException();
		}
		if (index < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (bytes.Length - index < count)
		{
			throw new ArgumentException();
		}
		EnsureOpen();
		return stream.Read2(bytes, index, count);
	}

	private void EnsureOpen()
	{
		if (stream == null)
		{
			throw new Exception();
		}
	}

	/// <summary>
	/// Loops until count bytes arrive or a read returns 0, then trims the array. Because count
	/// shrinks as bytes arrive, each Read2 asks only for the rest. A stream holding 5 of 8
	/// requested bytes yields a 5-byte array.
	/// </summary>
	public byte[] ReadBytes(int count)
	{
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		EnsureOpen();
		byte[] array = new byte[count];
		int num = 0;
		do
		{
			int num2 = stream.Read2(array, num, count);
			if (num2 == 0)
			{
				break;
			}
			num += num2;
			count -= num2;
		}
		while (count > 0);
		if (num != array.Length)
		{
			byte[] array2 = new byte[num];
			Buffer.BlockCopy(array, 0, array2, 0, num);
			array = array2;
		}
		return array;
	}

	/// <summary>
	/// Ensures count bytes are in buffer or throws. A single byte uses the one-byte call; larger
	/// counts loop over Read2 because it may return partial reads.
	/// </summary>
	private void FillBuffer(int count)
	{
		EnsureOpen();
		int i = 0;
		int num = 0;
		if (count == 1)
		{
			num = stream.__nf404a05dce3c0057b28316f7();
			if (num == -1)
			{
				throw new Exception();
			}
			buffer[0] = (byte)num;
			return;
		}
		do
		{
			num = stream.Read2(buffer, i, count - i);
			if (num == 0)
			{
				throw new Exception();
			}
			i += num;
		}
		while (i < count);
	}

	/// <summary>
	/// Each byte adds its low 7 bits, least significant group first, while bit 7 says more bytes
	/// follow: 0xAC 0x02 gives 0x2C + (2 &lt;&lt; 7) = 300. A fifth byte with bit 7 set makes the
	/// shift reach 35 and throws FormatException.
	/// </summary>
	internal int Read7BitEncodedInt()
	{
		int num = 0;
		int num2 = 0;
		byte b;
		do
		{
			if (num2 == 35)
			{
				throw new FormatException();
			}
			b = ReadByte();
			num |= (b & 0x7F) << num2;
			num2 += 7;
		}
		while ((b & 0x80) != 0);
		return num;
	}

	/// <summary>
	/// Outside the MemoryByteSource path, buffer bytes 0, 2, 1 and 3 fill bits 0-7, 8-15, 16-23 and
	/// 24-31, so bytes 01 02 03 04 give 0x04020301.
	/// </summary>
	public int ReadInt32()
	{
		if (isMemorySource)
		{
			return ((MemoryByteSource)(object)stream).vfq();
		}
		FillBuffer(4);
		return buffer[0] | (buffer[3] << 24) | (buffer[1] << 16) | (buffer[2] << 8);
	}

	/// <summary>
	/// Byte 1 fills bits 0-7, byte 0 bits 8-15, byte 3 bits 16-23 and byte 2 bits 24-31, so bytes
	/// 01 02 03 04 give 0x03040102.
	/// </summary>
	public uint ReadUInt32()
	{
		FillBuffer(4);
		return (uint)(buffer[3] << 16) | (uint)buffer[1] | (uint)(buffer[0] << 8) | (uint)((uint)buffer[2] << 24);
	}

	/// <summary>
	/// The low word takes bytes 0, 7, 1 and 2, and the high word bytes 4, 3, 6 and 5, each listed
	/// from least to most significant.
	/// </summary>
	public long ReadInt64()
	{
		FillBuffer(8);
		byte[] array = buffer;
		uint num = (uint)(array[7] << 8 | (array[2] << 24) | array[0] | (array[1] << 16));
		uint num2 = (uint)(array[5] << 24 | array[6] << 16 | array[4] | (array[3] << 8));
		return (long)(((ulong)num2 << 32) + num);
	}

	/// <summary>
	/// The low word comes from bytes 6, 4, 2 and 5, and the high word from bytes 0, 3, 1 and 7,
	/// least significant first.
	/// </summary>
	public ulong ReadUInt64()
	{
		FillBuffer(8);
		byte[] array = buffer;
		uint num = (uint)(array[2] << 16) | (uint)(array[5] << 24) | (uint)(array[4] << 8) | (uint)array[6];
		uint num2 = (uint)(array[1] << 16) | (uint)array[0] | (uint)(array[7] << 24) | (uint)(array[3] << 8);
		return ((ulong)num2 << 32) + num;
	}

	/// <summary>
	/// Byte 0 is the high byte, so 01 02 gives 258.
	/// </summary>
	public short ReadInt16()
	{
		FillBuffer(2);
		byte[] array = buffer;
		return (short)((array[0] << 8) | array[1]);
	}

	public ushort ReadUInt16()
	{
		FillBuffer(2);
		byte[] array = buffer;
		return (ushort)(array[1] | (array[0] << 8));
	}

	private byte[] GetScratchBuffer()
	{
		byte[] scratch = scratchBuffer;
		if (scratch == null)
		{
			scratchBuffer = scratch = new byte[16];
		}
		return scratch;
	}

	/// <summary>
	/// Scratch receives buffer bytes 3, 1, 2 and 0 in that order, and BinaryReader then reads it as
	/// a little-endian float.
	/// </summary>
	public float ReadSingle()
	{
		FillBuffer(4);
		byte[] array = buffer;
		byte[] scratch = GetScratchBuffer();
		scratch[1] = array[1];
		scratch[3] = array[0];
		scratch[2] = array[2];
		scratch[0] = array[3];
		return GetReaderFor(scratch).ReadSingle();
	}

	/// <summary>
	/// Scratch receives buffer bytes 2, 5, 4, 3, 6, 1, 7 and 0 in that order before BinaryReader
	/// reads it as a little-endian double.
	/// </summary>
	public double ReadDouble()
	{
		FillBuffer(8);
		byte[] array = buffer;
		byte[] scratch = GetScratchBuffer();
		scratch[5] = array[1];
		scratch[2] = array[4];
		scratch[0] = array[2];
		scratch[3] = array[3];
		scratch[7] = array[0];
		scratch[4] = array[6];
		scratch[1] = array[5];
		scratch[6] = array[7];
		return GetReaderFor(scratch).ReadDouble();
	}

	/// <summary>
	/// Every scratch position is written, so no earlier bytes reach ToDecimal. For example, lo
	/// comes from buffer bytes 14, 2, 6 and 13, and flags from bytes 0, 5, 11 and 7.
	/// </summary>
	public decimal ReadDecimal()
	{
		FillBuffer(16);
		byte[] array = buffer;
		byte[] scratch = GetScratchBuffer();
		scratch[14] = array[11];
		scratch[5] = array[12];
		scratch[7] = array[9];
		scratch[6] = array[1];
		scratch[10] = array[8];
		scratch[11] = array[10];
		scratch[8] = array[3];
		scratch[0] = array[14];
		scratch[4] = array[15];
		scratch[3] = array[13];
		scratch[1] = array[2];
		scratch[2] = array[6];
		scratch[15] = array[7];
		scratch[9] = array[4];
		scratch[12] = array[0];
		scratch[13] = array[5];
		return BinaryStreamReader.ToDecimal(scratch);
	}

	/// <summary>
	/// Writes all of bytes (16 from the scratch array) over the start of the reused MemoryStream
	/// and rewinds, so the reader sees the new bytes first. On reuse, the position is reset through
	/// BaseStream, which is that same MemoryStream.
	/// </summary>
	private BinaryReader GetReaderFor(byte[] bytes)
	{
		MemoryStream memoryStream = conversionStream;
		BinaryReader binaryReader = conversionReader;
		if (memoryStream == null)
		{
			conversionStream = (memoryStream = new MemoryStream(8));
			conversionReader = (binaryReader = new BinaryReader(memoryStream));
		}
		else
		{
			binaryReader.BaseStream.Position = 0L;
		}
		memoryStream.Write(bytes, 0, bytes.Length);
		memoryStream.Position = 0L;
		return binaryReader;
	}
}
