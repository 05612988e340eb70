/*
 * Reads primitive values, length-prefixed strings and characters from a SeekableStreamBase,
 * decoding text with a stateful UTF-8 decoder. Fixed-size numbers go through FillBuffer into a
 * shared byte buffer and are assembled from fixed byte positions. Floating and decimal values are
 * first reordered into a scratch array, then decoded by a reused BinaryReader. A
 * GrowableMemoryStream source gets shortcuts that read its buffer directly. Closing or disposing
 * releases the stream and clears the fields, after which EnsureOpen makes reads throw.
 */
using System;
using System.IO;
using System.Text;

sealed class ByteStreamReader : IDisposable
{
	SeekableStreamBase stream;

	byte[] buffer;

	Decoder decoder;

	byte[] charBytes;

	char[] singleChar;

	char[] charBuffer;

	int maxCharsSize;

	bool is2BytesPerChar;

	bool isMemoryStream;

	byte[] scratch;

	MemoryStream scratchStream;

	BinaryReader scratchReader;

	public ByteStreamReader(SeekableStreamBase input) : this(input, new UTF8Encoding())
	{
	}

	ByteStreamReader(SeekableStreamBase input, Encoding encoding)
	{
		if (input == null)
			throw new ArgumentNullException();
		if (encoding == null)
			throw new ArgumentNullException();
		if (!input.CanRead())
			throw new ArgumentException();
		stream = input;
		decoder = encoding.GetDecoder();
		// Sizes charBuffer to hold the decoded output of one 128-byte chunk, the largest chunk
		// ReadString reads at once.
		maxCharsSize = encoding.GetMaxCharCount(128);
		int size = encoding.GetMaxByteCount(1);
		// The buffer is at least 16 bytes so that FillBuffer(16) in ReadDecimal fits; the
		// fixed-size reads never ask for more.
		if (size < 16)
			size = 16;
		buffer = new byte[size];
		charBuffer = null;
		charBytes = null;
		is2BytesPerChar = encoding is UnicodeEncoding;
		isMemoryStream = stream is GrowableMemoryStream;
	}

	public SeekableStreamBase GetSource()
	{
		return stream;
	}

	public void Close()
	{
		this.Dispose(true);
	}

	void Dispose(bool disposing)
	{
		if (disposing) {
			// The stream is taken out of the field before it is closed, so a repeated call finds
			// null and closes nothing. The nulled fields make later reads fail in EnsureOpen.
			SeekableStreamBase source = stream;
			stream = null;
			if (source != null)
				source.Close();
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

	public int PeekChar()
	{
		EnsureOpen();
		if (!stream.IsOpen())
			return -1;
		long position = stream.CurrentPosition();
		int result = ReadCharCode();
		stream.SetLength2(position);
		return result;
	}

	public int ReadCharCode()
	{
		EnsureOpen();
		return ReadOneChar();
	}

	public bool ReadBoolean()
	{
		FillBuffer(1);
		return this.buffer[0] != 0;
	}

	public byte ReadByte()
	{
		EnsureOpen();
		int value = stream.ReadByte();
		if (value == -1)
			throw new Exception();
		return (byte)value;
	}

	public sbyte ReadSByte()
	{
		FillBuffer(1);
		return (sbyte)this.buffer[0];
	}

	public char ReadChar()
	{
		int value = ReadCharCode();
		if (value == -1)
			throw new Exception();
		return (char)value;
	}

	static decimal ToDecimal(int lo, int mid, int hi, int flags)
	{
		bool isNegative = (flags & int.MinValue) != 0;
		byte scale = (byte)(flags >> 16);
		return new decimal(lo, mid, hi, isNegative, scale);
	}

	internal static decimal DecodeDecimal(byte[] bytes)
	{
		int lo = bytes[0] | bytes[1] << 8 | bytes[2] << 16 | bytes[3] << 24;
		int mid = bytes[4] | bytes[5] << 8 | bytes[6] << 16 | bytes[7] << 24;
		int hi = bytes[8] | bytes[9] << 8 | bytes[10] << 16 | bytes[11] << 24;
		int flags = bytes[12] | bytes[13] << 8 | bytes[14] << 16 | bytes[15] << 24;
		return ToDecimal(lo, mid, hi, flags);
	}

	public string ReadString()
	{
		int position = 0;
		EnsureOpen();
		// The prefix is the string's length in bytes, not characters, read as a 7-bit encoded
		// integer.
		int length = Read7BitEncodedInt();
		if (length < 0)
			throw new IOException();
		if (length == 0)
			return string.Empty;
		if (charBytes == null)
			charBytes = new byte[128];
		if (charBuffer == null)
			charBuffer = new char[maxCharsSize];
		StringBuilder stringBuilder = null;
		do {
			// Reads at most 128 bytes per pass. The decoder keeps partial multi-byte sequences
			// between passes, so a character split across chunks still decodes. Example: 300 bytes
			// are read as 128, 128 and 44.
			int readLength = length - position > 128 ? 128 : length - position;
			int bytesRead = stream.Read(charBytes, 0, readLength);
			if (bytesRead == 0)
				throw new Exception();
			int count = decoder.GetChars(charBytes, 0, bytesRead, charBuffer, 0);
			// When the first read returns the whole string, no StringBuilder is created.
			if (position == 0 && bytesRead == length)
				return new string(charBuffer, 0, count);
			if (stringBuilder == null)
				stringBuilder = new StringBuilder(length);
			stringBuilder.Append(charBuffer, 0, count);
			position += bytesRead;
		} while (position < length);
		return stringBuilder.ToString();
	}

	public int ReadChars(char[] target, int index, int count)
	{
		if (target == null)
			throw new ArgumentNullException(StringResolver.Resolve(-1069082180), StringResolver.Resolve(-1069082295));
		if (index < 0)
			throw new ArgumentOutOfRangeException();
		if (count < 0)
			throw new ArgumentOutOfRangeException();
		if (target.Length - index < count)
			throw new ArgumentException();
		EnsureOpen();
		return ReadCharsInternal(target, index, count);
	}

	int ReadCharsInternal(char[] target, int index, int count)
	{
		int charsRead = 0;
		int numBytes = 0;
		int charsRemaining = count;
		if (charBytes == null)
			charBytes = new byte[128];
		while (charsRemaining > 0) {
			numBytes = charsRemaining;
			if (is2BytesPerChar)
				numBytes <<= 1;
			if (numBytes > 128)
				numBytes = 128;
			// For a GrowableMemoryStream the bytes are decoded straight from its buffer at the
			// position saved before Skip, and Skip's return value is used as the byte count.
			if (isMemoryStream) {
				GrowableMemoryStream memoryStream = (GrowableMemoryStream)stream;
				int offset = memoryStream.GetPosition();
				numBytes = memoryStream.Skip(numBytes);
				// A zero count means the source ran out, so the number of characters filled so far
				// is returned instead of count.
				if (numBytes == 0)
					return count - charsRemaining;
				charsRead = decoder.GetChars(memoryStream.GetBuffer(), offset, numBytes, target, index);
			} else {
				numBytes = stream.Read(charBytes, 0, numBytes);
				if (numBytes == 0)
					return count - charsRemaining;
				charsRead = decoder.GetChars(charBytes, 0, numBytes, target, index);
			}
			charsRemaining -= charsRead;
			index += charsRead;
		}
		return count;
	}

	int ReadOneChar()
	{
		int charsRead = 0;
		long position = 0L;
		if (stream.IsOpen())
			position = stream.CurrentPosition();
		if (charBytes == null)
			charBytes = new byte[128];
		if (singleChar == null)
			singleChar = new char[1];
		// GetChars yields nothing until a multi-byte sequence is complete, so the loop feeds one
		// byte (two for a two-byte encoding) per pass until a character comes out.
		while (charsRead == 0) {
			int numBytes = (is2BytesPerChar ? 2 : 1);
			int value = stream.ReadByte();
			charBytes[0] = (byte)value;
			if (value == -1)
				numBytes = 0;
			if (numBytes == 2) {
				value = stream.ReadByte();
				charBytes[1] = (byte)value;
				if (value == -1)
					numBytes = 1;
			}
			// End of stream before any character is reported as -1, which ReadChar turns into an
			// exception.
			if (numBytes == 0)
				return -1;
			try {
				charsRead = decoder.GetChars(charBytes, 0, numBytes, singleChar, 0);
			} catch {
				// On a decoding error, the stream is moved back by the distance read since the
				// saved start position, and then the exception is rethrown.
				if (stream.IsOpen())
					stream.Seek2(position - stream.CurrentPosition(), 1);
				throw;
			}
		}
		return (int)singleChar[0];
	}

	public char[] ReadCharArray(int count)
	{
		EnsureOpen();
		if (count < 0)
			throw new ArgumentOutOfRangeException();
		char[] array = new char[count];
		int read = this.ReadCharsInternal(array, 0, count);
		if (read != count) {
			char[] trimmed = new char[read];
			// BlockCopy counts bytes, so the characters read take 2 * read bytes.
			Buffer.BlockCopy(array, 0, trimmed, 0, 2 * read);
			array = trimmed;
		}
		return array;
	}

	public int ReadBytes(byte[] target, int index, int count)
	{
		if (target == null)
			throw new ArgumentNullException();
		if (index < 0)
			throw new ArgumentOutOfRangeException();
		if (count < 0)
			throw new ArgumentOutOfRangeException();
		if (target.Length - index < count)
			throw new ArgumentException();
		EnsureOpen();
		return stream.Read(target, index, count);
	}

	void EnsureOpen()
	{
		if (stream == null)
			throw new Exception();
	}

	public byte[] ReadByteArray(int count)
	{
		if (count < 0)
			throw new ArgumentOutOfRangeException();
		EnsureOpen();
		byte[] array = new byte[count];
		int total = 0;
		// Keeps reading until count bytes arrive or a read returns 0; a short result is trimmed
		// rather than reported as an error.
		do {
			int read = stream.Read(array, total, count);
			if (read == 0)
				break;
			total += read;
			count -= read;
		} while (count > 0);
		if (total != array.Length) {
			byte[] trimmed = new byte[total];
			Buffer.BlockCopy(array, 0, trimmed, 0, total);
			array = trimmed;
		}
		return array;
	}

	void FillBuffer(int count)
	{
		EnsureOpen();
		int i = 0;
		int read = 0;
		// Single bytes use ReadByte, and larger counts loop because Read may return fewer bytes
		// than asked. Unlike ReadByteArray, running out early throws.
		if (count == 1) {
			read = stream.ReadByte();
			if (read == -1)
				throw new Exception();
			buffer[0] = (byte)read;
			return;
		}
		do {
			read = stream.Read(buffer, i, count - i);
			if (read == 0)
				throw new Exception();
			i += read;
		} while (i < count);
	}

	internal int Read7BitEncodedInt()
	{
		int result = 0;
		int shift = 0;
		byte b;
		// Takes seven bits per byte, low group first, and continues while the high bit is set; a
		// sixth byte throws. Example: 0xAC 0x02 gives 0x2C | 2 << 7 = 300.
		do {
			if (shift == 35)
				throw new FormatException();
			b = ReadByte();
			result |= (int)((b & 127) << shift);
			shift += 7;
		} while ((b & 128) != 0);
		return result;
	}

	public int ReadInt32()
	{
		// The shift positions below define the expected byte layout, and writers must place bytes
		// the same way. The memory stream path uses that stream's own ReadInt32.
		if (isMemoryStream)
			return ((GrowableMemoryStream)stream).ReadInt32();
		FillBuffer(4);
		return (int)(this.buffer[0] | this.buffer[1] << 16 | this.buffer[2] << 24 | this.buffer[3] << 8);
	}

	public uint ReadUInt32()
	{
		FillBuffer(4);
		return (uint)(this.buffer[1] | this.buffer[2] << 8 | this.buffer[3] << 16 | this.buffer[0] << 24);
	}

	public long ReadInt64()
	{
		FillBuffer(8);
		byte[] array = this.buffer;
		return (long)((ulong)((uint)(array[5] << 8 | array[0] << 16 | array[7] | array[6] << 24)) | ((ulong)((uint)(array[4] | array[1] << 8 | array[2] << 24 | array[3] << 16)) << 32));
	}

	public ulong ReadUInt64()
	{
		FillBuffer(8);
		byte[] array = this.buffer;
		return (ulong)((uint)(array[5] << 24 | array[6] | array[7] << 8 | array[2] << 16) | ((ulong)((uint)(array[1] | array[4] << 16 | array[0] << 24 | array[3] << 8))) << 32);
	}

	public short ReadInt16()
	{
		FillBuffer(2);
		byte[] array = this.buffer;
		return (short)(array[0] | array[1] << 8);
	}

	public ushort ReadUInt16()
	{
		FillBuffer(2);
		byte[] array = this.buffer;
		return (ushort)(array[0] << 8 | array[1]);
	}

	byte[] GetScratch()
	{
		byte[] array = this.scratch;
		if (array == null)
			this.scratch = array = new byte[16];
		return array;
	}

	public float ReadSingle2()
	{
		FillBuffer(4);
		byte[] array = this.buffer;
		// The four bytes are reordered into the scratch array and decoded by
		// BinaryReader.ReadSingle, which reads little-endian.
		byte[] array2 = GetScratch();
		array2[0] = array[0];
		array2[2] = array[1];
		array2[3] = array[3];
		array2[1] = array[2];
		return GetScratchReader(array2).ReadSingle();
	}

	public double ReadDouble2()
	{
		FillBuffer(8);
		byte[] array = this.buffer;
		byte[] array2 = GetScratch();
		array2[1] = array[1];
		array2[6] = array[2];
		array2[5] = array[5];
		array2[0] = array[4];
		array2[4] = array[6];
		array2[7] = array[7];
		array2[3] = array[0];
		array2[2] = array[3];
		return GetScratchReader(array2).ReadDouble();
	}

	public decimal ReadDecimal()
	{
		FillBuffer(16);
		byte[] array = this.buffer;
		byte[] array2 = GetScratch();
		array2[11] = array[15];
		array2[2] = array[10];
		array2[6] = array[4];
		array2[0] = array[13];
		array2[4] = array[3];
		array2[3] = array[0];
		array2[9] = array[8];
		array2[12] = array[11];
		array2[5] = array[6];
		array2[15] = array[7];
		array2[10] = array[2];
		array2[8] = array[5];
		array2[14] = array[9];
		array2[13] = array[14];
		array2[1] = array[12];
		array2[7] = array[1];
		// DecodeDecimal reads the reordered scratch as four little-endian ints: lo, mid, hi, and
		// then flags, with the sign in bit 31 and the scale in bits 16 to 23.
		return DecodeDecimal(array2);
	}

	BinaryReader GetScratchReader(byte[] bytes)
	{
		MemoryStream memoryStream = scratchStream;
		BinaryReader binaryReader = scratchReader;
		// The stream and reader are created once and reused. Each call rewinds, writes all scratch
		// bytes, and rewinds again so the caller reads from the first byte.
		if (memoryStream == null) {
			this.scratchStream = memoryStream = new MemoryStream(8);
			this.scratchReader = binaryReader = new BinaryReader(memoryStream);
		} else
			binaryReader.BaseStream.Position = 0L;
		memoryStream.Write(bytes, 0, bytes.Length);
		memoryStream.Position = 0L;
		return binaryReader;
	}
}
