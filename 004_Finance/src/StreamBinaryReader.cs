/*
 * Reads primitives, strings and characters from a CustomStream, decoding text through a single
 * stateful UTF-8 Decoder. FillBuffer gathers fixed-size numbers into a shared buffer, and each
 * type assembles them in its own byte order, several of them not little-endian. Floating-point and
 * decimal values are first permuted into a scratch array, then decoded by a reused BinaryReader or
 * by DecodeDecimal. For a MemoryBuffer stream, character reads and ReadInt32 work on the buffer
 * directly. After Close, reads that call EnsureOpen throw.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Text;

internal sealed class StreamBinaryReader : IDisposable
{
	private CustomStream stream;

	private byte[] buffer;

	private Decoder decoder;

	private byte[] charBytes;

	private char[] singleChar;

	private char[] charBuffer;

	private int maxCharsSize;

	/// <summary>
	/// With the UTF-8 encoding the public constructor passes, this stays false.
	/// </summary>
	private bool twoBytesPerChar;

	private bool isMemoryBuffer;

	private byte[] scratchBytes;

	private MemoryStream scratchStream;

	private BinaryReader scratchReader;

	public StreamBinaryReader(CustomStream V_0)
		: this(V_0, new UTF8Encoding())
	{
	}

	private StreamBinaryReader(CustomStream V_0, Encoding V_1)
	{
		if (V_0 == null)
		{
			throw new ArgumentNullException();
		}
		if (V_1 == null)
		{
			throw new ArgumentNullException();
		}
		if (!V_0.CanRead())
		{
			throw new ArgumentException();
		}
		stream = V_0;
		decoder = V_1.GetDecoder();
		// The number of characters that 128 bytes can decode, matching the chunk size ReadString
		// reads; it sizes charBuffer.
		maxCharsSize = V_1.GetMaxCharCount(128);
		int maxByteCount = V_1.GetMaxByteCount(1);
		// At least 16 bytes, enough for ReadDecimal's FillBuffer(16).
		if (maxByteCount < 16)
		{
			maxByteCount = 16;
		}
		buffer = new byte[maxByteCount];
		charBuffer = null;
		charBytes = null;
		twoBytesPerChar = V_1 is UnicodeEncoding;
		isMemoryBuffer = stream is MemoryBuffer;
	}

	public CustomStream GetBaseStream()
	{
		return stream;
	}

	public void Close()
	{
		Dispose(true);
	}

	/// <summary>
	/// The stream is closed only when disposing, but the fields are cleared either way. The null
	/// stream then makes EnsureOpen throw.
	/// </summary>
	private void Dispose(bool A_0)
	{
		if (A_0)
		{
			CustomStream bN = stream;
			stream = null;
			if (bN != null)
			{
				bN.Close();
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
		Dispose(true);
	}

	public int PeekChar()
	{
		EnsureOpen();
		// A non-seekable stream can't be rewound, so the peek reports -1 rather than consume a
		// character.
		if (!stream.CanSeek())
		{
			return -1;
		}
		long num = stream.GetPosition();
		int result = ReadCodeUnit();
		stream.SetPosition(num);
		return result;
	}

	public int ReadCodeUnit()
	{
		EnsureOpen();
		return ReadCharCore();
	}

	public bool ReadBoolean()
	{
		FillBuffer(1);
		// Any nonzero byte counts as true.
		return buffer[0] != 0;
	}

	public byte ReadByte()
	{
		EnsureOpen();
		int num = stream.ReadByte();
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

	public char ReadChar()
	{
		int num = ReadCodeUnit();
		if (num == -1)
		{
			throw new Exception();
		}
		return (char)num;
	}

	private static decimal CreateDecimal(int num, int num2, int num3, int num4)
	{
		// Bit 31 of the flags word is the sign and bits 16 to 23 are the scale. Flags 0x80020000
		// with lo 12345 give -123.45.
		bool flag = (num4 & int.MinValue) != 0;
		byte scale = (byte)((num4 >> 16) & 0xFF);
		return new decimal(num, num2, num3, flag, scale);
	}

	internal static decimal DecodeDecimal(byte[] bytes)
	{
		// Each 32-bit part is little-endian: bytes 0 to 3 are low, 4 to 7 middle, 8 to 11 high and
		// 12 to 15 the flags.
		int lo = bytes[0] | (bytes[1] << 8) | (bytes[2] << 16) | (bytes[3] << 24);
		int mid = bytes[4] | (bytes[5] << 8) | (bytes[6] << 16) | (bytes[7] << 24);
		int hi = bytes[8] | (bytes[9] << 8) | (bytes[10] << 16) | (bytes[11] << 24);
		int flags = bytes[12] | (bytes[13] << 8) | (bytes[14] << 16) | (bytes[15] << 24);
		return CreateDecimal(lo, mid, hi, flags);
	}

	public string ReadString()
	{
		int num3;
		int i = 0;
		EnsureOpen();
		// The length prefix counts bytes, not characters. Zero returns an empty string before any
		// buffer is allocated.
		num3 = Read7BitEncodedInt();
		if (num3 < 0)
		{
			throw new IOException();
		}
		if (num3 == 0)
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
		do
		{
			// Requests at most 128 bytes per pass, so a 300-byte string takes passes of 128, 128
			// and 44 when each read is filled.
			int num4 = ((num3 - i <= 128) ? (num3 - i) : 128);
			int num5 = stream.Read(charBytes, 0, num4);
			if (num5 == 0)
			{
				throw new Exception();
			}
			// The decoder keeps a partial multibyte sequence between passes, so a character split
			// across two chunks is completed in the next pass.
			int @char = decoder.GetChars(charBytes, 0, num5, charBuffer, 0);
			// Fast path: the whole string arrived in one read, so no StringBuilder is needed.
			if (i == 0 && num5 == num3)
			{
				return new string(charBuffer, 0, @char);
			}
			if (stringBuilder == null)
			{
				stringBuilder = new StringBuilder(num3);
			}
			stringBuilder.Append(charBuffer, 0, @char);
			i += num5;
		}
		while (i < num3);
		return stringBuilder.ToString();
	}

	public int ReadChars(char[] A_0, int A_1, int A_2)
	{
		if (A_0 == null)
		{
			throw new ArgumentNullException(StringTable2.GetString(1901582263), StringTable2.GetString(1901582240));
		}
		if (A_1 < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (A_2 < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (A_0.Length - A_1 < A_2)
		{
			throw new ArgumentException();
		}
		EnsureOpen();
		return ReadCharsCore(A_0, A_1, A_2);
	}

	private int ReadCharsCore(char[] A_0, int A_1, int A_2)
	{
		int num = 0;
		int num2 = 0;
		int num3 = A_2;
		if (charBytes == null)
		{
			charBytes = new byte[128];
		}
		while (num3 > 0)
		{
			// Bytes to request: the characters still wanted, doubled for two-byte encodings,
			// capped at 128.
			num2 = num3;
			if (twoBytesPerChar)
			{
				num2 <<= 1;
			}
			if (num2 > 128)
			{
				num2 = 128;
			}
			// For a MemoryBuffer, Skip advances the position, and decoding reads straight from its
			// backing array at the position captured before the skip.
			if (isMemoryBuffer)
			{
				MemoryBuffer memoryBuffer = (MemoryBuffer)stream;
				int num4 = memoryBuffer.CurrentPosition();
				num2 = memoryBuffer.Skip(num2);
				if (num2 == 0)
				{
					return A_2 - num3;
				}
				num = decoder.GetChars(memoryBuffer.GetBuffer(), num4, num2, A_0, A_1);
			}
			else
			{
				num2 = stream.Read(charBytes, 0, num2);
				if (num2 == 0)
				{
					return A_2 - num3;
				}
				num = decoder.GetChars(charBytes, 0, num2, A_0, A_1);
			}
			// A multibyte character can decode to fewer characters than bytes read, so the loop
			// repeats. A zero read returns the characters stored so far.
			num3 -= num;
			A_1 += num;
		}
		return A_2;
	}

	private int ReadCharCore()
	{
		int num = 0;
		int num2 = 0;
		long num3;
		// The start position is kept so a decoder failure can move the stream back there.
		num3 = (num3 = 0L);
		if (stream.CanSeek())
		{
			num3 = stream.GetPosition();
		}
		if (charBytes == null)
		{
			charBytes = new byte[128];
		}
		if (singleChar == null)
		{
			singleChar = new char[1];
		}
		// Repeats while the decoder yields no character, so the three bytes of a three-byte UTF-8
		// character take three passes.
		while (num == 0)
		{
			num2 = (twoBytesPerChar ? 2 : 1);
			int num4 = stream.ReadByte();
			charBytes[0] = (byte)num4;
			if (num4 == -1)
			{
				num2 = 0;
			}
			if (num2 == 2)
			{
				num4 = stream.ReadByte();
				charBytes[1] = (byte)num4;
				if (num4 == -1)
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
					// num3 minus the current position is the negative number of bytes consumed,
					// handed to Seek2 before the exception is rethrown.
					stream.Seek2(num3 - stream.GetPosition(), 1);
				}
				throw;
			}
		}
		if (num == 0)
		{
			return -1;
		}
		return singleChar[0];
	}

	public char[] ReadCharArray(int A_0)
	{
		EnsureOpen();
		if (A_0 < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		char[] array = new char[A_0];
		int num = ReadCharsCore(array, 0, A_0);
		if (num != A_0)
		{
			char[] array2 = new char[num];
			// BlockCopy counts bytes, hence two per char.
			Buffer.BlockCopy(array, 0, array2, 0, 2 * num);
			array = array2;
		}
		return array;
	}

	public int ReadBytesInto(byte[] A_0, int A_1, int A_2)
	{
		if (A_0 == null)
		{
			throw new ArgumentNullException();
		}
		if (A_1 < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (A_2 < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (A_0.Length - A_1 < A_2)
		{
			throw new ArgumentException();
		}
		EnsureOpen();
		// A single Read, which may return fewer bytes than requested.
		return stream.Read(A_0, A_1, A_2);
	}

	private void EnsureOpen()
	{
		if (stream == null)
		{
			throw new Exception();
		}
	}

	public byte[] ReadBytes(int A_0)
	{
		if (A_0 < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		EnsureOpen();
		byte[] array = new byte[A_0];
		int num = 0;
		do
		{
			// A_0 holds the bytes still wanted, so each read stays within the array. A zero read
			// ends the loop and the result is truncated.
			int num2 = stream.Read(array, num, A_0);
			if (num2 == 0)
			{
				break;
			}
			num += num2;
			A_0 -= num2;
		}
		while (A_0 > 0);
		if (num != array.Length)
		{
			byte[] array2 = new byte[num];
			Buffer.BlockCopy(array, 0, array2, 0, num);
			array = array2;
		}
		return array;
	}

	private void FillBuffer(int A_0)
	{
		EnsureOpen();
		int num = 0;
		int num2 = 0;
		// Single-byte path that avoids the Read loop.
		if (A_0 == 1)
		{
			num2 = stream.ReadByte();
			if (num2 == -1)
			{
				throw new Exception();
			}
			buffer[0] = (byte)num2;
			return;
		}
		do
		{
			num2 = stream.Read(buffer, num, A_0 - num);
			if (num2 == 0)
			{
				throw new Exception();
			}
			num += num2;
		}
		while (num < A_0);
	}

	internal int Read7BitEncodedInt()
	{
		int num = 0;
		int num2 = 0;
		byte b;
		do
		{
			// Five 7-bit groups cover 35 bits, so a sixth continuation byte throws. Bytes 0xAC
			// 0x02 give 44 + (2 << 7) = 300.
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

	public int ReadInt32()
	{
		if (isMemoryBuffer)
		{
			// A MemoryBuffer uses its own big-endian reader; other streams use the mixed order
			// below.
			return ((MemoryBuffer)stream).ReadInt32BigEndian();
		}
		FillBuffer(4);
		// Bytes 0, 3, 1 and 2 supply bits 0, 24, 16 and 8, so bytes 01 02 03 04 give 0x04020301.
		return buffer[0] | (buffer[3] << 24) | (buffer[1] << 16) | (buffer[2] << 8);
	}

	public uint ReadUInt32()
	{
		FillBuffer(4);
		return (uint)((buffer[3] << 16) | buffer[1] | (buffer[0] << 8) | (buffer[2] << 24));
	}

	public long ReadInt64()
	{
		FillBuffer(8);
		byte[] array = buffer;
		return (uint)((array[7] << 8) | (array[2] << 24) | array[0] | (array[1] << 16)) | ((long)((array[5] << 24) | (array[6] << 16) | array[4] | (array[3] << 8)) << 32);
	}

	public ulong ReadUInt64()
	{
		FillBuffer(8);
		byte[] array = buffer;
		return (uint)((array[2] << 16) | (array[5] << 24) | (array[4] << 8) | array[6]) | ((ulong)((array[1] << 16) | array[0] | (array[7] << 24) | (array[3] << 8)) << 32);
	}

	public short ReadInt16()
	{
		FillBuffer(2);
		byte[] array = buffer;
		// Big-endian: bytes 01 02 give 258.
		return (short)((array[0] << 8) | array[1]);
	}

	public ushort ReadUInt16()
	{
		FillBuffer(2);
		byte[] array = buffer;
		return (ushort)(array[1] | (array[0] << 8));
	}

	private byte[] GetScratchBytes()
	{
		byte[] array = scratchBytes;
		if (array == null)
		{
			scratchBytes = array = new byte[16];
		}
		return array;
	}

	public float ReadSingle2()
	{
		FillBuffer(4);
		byte[] array = buffer;
		byte[] array2 = GetScratchBytes();
		array2[1] = array[1];
		array2[3] = array[0];
		array2[2] = array[2];
		array2[0] = array[3];
		// BinaryReader reads little-endian, so the bytes are first permuted into that order.
		return GetScratchReader(array2).ReadSingle();
	}

	public double ReadDouble2()
	{
		FillBuffer(8);
		byte[] array = buffer;
		byte[] array2 = GetScratchBytes();
		array2[5] = array[1];
		array2[2] = array[4];
		array2[0] = array[2];
		array2[3] = array[3];
		array2[7] = array[0];
		array2[4] = array[6];
		array2[1] = array[5];
		array2[6] = array[7];
		return GetScratchReader(array2).ReadDouble();
	}

	public decimal ReadDecimal()
	{
		// Permutes the 16 bytes into DecodeDecimal's little-endian lo, mid, hi and flags layout.
		FillBuffer(16);
		byte[] array = buffer;
		byte[] array2 = GetScratchBytes();
		array2[14] = array[11];
		array2[5] = array[12];
		array2[7] = array[9];
		array2[6] = array[1];
		array2[10] = array[8];
		array2[11] = array[10];
		array2[8] = array[3];
		array2[0] = array[14];
		array2[4] = array[15];
		array2[3] = array[13];
		array2[1] = array[2];
		array2[2] = array[6];
		array2[15] = array[7];
		array2[9] = array[4];
		array2[12] = array[0];
		array2[13] = array[5];
		return DecodeDecimal(array2);
	}

	private BinaryReader GetScratchReader(byte[] A_0)
	{
		MemoryStream memoryStream = scratchStream;
		BinaryReader binaryReader = scratchReader;
		if (memoryStream == null)
		{
			scratchStream = memoryStream = new MemoryStream(8);
			scratchReader = binaryReader = new BinaryReader(memoryStream);
		}
		else
		{
			// Rewinds the shared stream so each value overwrites the last from the start.
			// ReadSingle and ReadDouble take only the first 4 or 8 of the 16 scratch bytes
			// written.
			binaryReader.BaseStream.Position = 0L;
		}
		memoryStream.Write(A_0, 0, A_0.Length);
		memoryStream.Position = 0L;
		return binaryReader;
	}
}
