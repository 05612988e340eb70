/*
 * Wraps a BinaryReader over a seekable stream to read single bytes, byte blocks and byte-per-char
 * text. Several reads are peeks: ReadString, ReadBytesPadded, ReadCharOrEnd and ReadByteOrEnd
 * read, then seek back so the position is unchanged. ReadBytesPadded returns arrays from a
 * per-size pool. Dispose and Flush close the reader only when the stream is owned.
 */
using System.IO;
using System.Text;

class BinaryStreamReader
{
	#region Fields

	private readonly BinaryReader reader;
	private Stream baseStream;
	private long length;
	private bool ownsStream;
	/// <summary>
	/// Scratch arrays indexed by length. The constructor fills only slots 2, 5, 6 and 10, and
	/// GetBuffer hands out the slot whose index equals the requested count.
	/// </summary>
	private byte[][] buffers = new byte[11][];
	#endregion Fields

	#region Constructors
	public BinaryStreamReader(Stream stream, bool ownsStream)
	{
		reader = new BinaryReader(stream, Encoding.ASCII);
		baseStream = reader.BaseStream;
		// Length is read once here, so GetLength and CanSeek compare against the stream's size at
		// construction.
		length = baseStream.Length;
		this.ownsStream = ownsStream;
		buffers[2] = new byte[2];
		buffers[5] = new byte[5];
		buffers[6] = new byte[6];
		buffers[10] = new byte[10];
	}
	#endregion Constructors

	#region Methods

	public char ReadChar()
	{
		return (char) ReadByte();
	}

	public byte ReadByte()
	{
		return reader.ReadByte();
	}

	public int ReadChars(char[] buffer, int index, int count)
	{
		// Each byte becomes one char, so byte 65 becomes 'A'. Only the first result slots from
		// index are written.
		byte[] buff = new byte[count];
		int result = Read(buff, 0, count);

		for (int i = 0; i < result; i++)
		{
			buffer[index + i] = (char) buff[i];
		}

		return result;
	}
	
	public int Read(byte[] buffer, int index, int count)
	{
		return reader.Read(buffer, index, count);
	}
	
	public byte[] Read(int count)
	{
		return reader.ReadBytes(count);
	}

	public string ReadString(int count)
	{
		byte[] buff = new byte[count];

		int actual = Read(buff, 0, count);

		// Rewinding by the number of bytes actually read makes this a peek. A short read leaves
		// trailing zeros in buff, since the array is new.
		Seek(-actual, SeekOrigin.Current);

		return MathHelper.BytesToString(buff);
	}

	public byte[] ReadBytesPadded(int count)
	{
		// The array is shared by every call with the same count, so the next such call overwrites
		// it. Callers must copy it if they keep it.
		byte[] buff = GetBuffer(count);

		int actual =  Read(buff, 0, count);

		Seek(-actual, SeekOrigin.Current);

		// The pooled array may hold bytes from an earlier call, so the short tail is cleared. For
		// example, 3 of 5 bytes read leaves indexes 3 and 4 at 0.
		while (actual < count)
			buff[actual++] = 0;

		return buff;
	}

	private byte[] GetBuffer(int count)
	{
		return buffers[count];
	}

	public char ReadCharOrEnd()
	{
		char result;

		try
		{
			byte val = ReadByte();
			// Step back over the byte just read so the caller only peeks at it.
			Seek(-1, SeekOrigin.Current);
			result = (char) val;
		}
		catch (EndOfStreamException)
		{
			// At end of stream this returns char 65535 in place of throwing.
			const int EndOfStream = 65535;
			result = (char) EndOfStream;
		}

		return result;
	}

	public byte ReadByteOrEnd()
	{
		byte result;

		try
		{
			byte val = ReadByte();
			Seek(-1, SeekOrigin.Current);
			result = val;
		}
		catch (EndOfStreamException)
		{
			// At end of stream this returns 255, which a real byte of 255 also produces.
			const int EndOfStream = 255;
			result = (byte) EndOfStream;
		}

		return result;
	}
	#endregion Methods

	#region Properties

	public long GetLength()
	{
		return length;
	}

	public void Seek(long offset, SeekOrigin sorigin)
	{
		baseStream.Seek(offset, sorigin);
	}
	public bool IsClosed()
	{
		return ownsStream;
	}
	public Stream BaseStream()
	{
		return reader.BaseStream;
	}

	public bool CanSeek()
	{
		return baseStream.Position >= length;
	}
	public long GetPosition()
	{
		return baseStream.Position;
	}
	#endregion Properties

	public
	void Dispose()
	{
		Flush();
	}
	public
	void Flush()
	{
		// Closes the reader only when this instance owns the stream and it is still readable.
		// Dispose relies on this too.
		if (reader != null
				&& reader.BaseStream.CanRead
				&& ownsStream)
			reader.Close();
	}
}
