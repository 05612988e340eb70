/*
 * Wraps a stream in a BinaryReader and reads raw bytes, widening each byte to the char with the
 * same code. Peek methods read ahead and then seek back by the number of bytes actually read, so
 * the stream must be seekable. The length is cached at construction, and EndOfStream compares the
 * live position against that cached value.
 */
using System.Text;
using System.IO;
using System.Drawing.Imaging;

internal class BinaryStreamReader2
{
	private readonly BinaryReader reader;

	private Stream stream;

	private long length;

	private bool ownsStream;

	/// <summary>
	/// Indexed by size, and only slots 2, 5, 6 and 10 hold arrays, so PeekBytes works for those
	/// counts alone. Each call of one size returns the same array, which the next peek of that size
	/// overwrites.
	/// </summary>
	private byte[][] buffers = new byte[11][];

	public BinaryStreamReader2(Stream input, bool ownsStream)
	{
		this.reader = new BinaryReader(input, Encoding.ASCII);
		this.stream = this.reader.BaseStream;
		this.length = this.stream.Length;
		this.ownsStream = ownsStream;
		this.buffers[2] = new byte[2];
		this.buffers[5] = new byte[5];
		this.buffers[6] = new byte[6];
		this.buffers[10] = new byte[10];
	}

	public char ReadChar()
	{
		return (char)this.ReadRawByte();
	}

	public byte ReadRawByte()
	{
		return this.reader.ReadByte();
	}

	public int ReadChars(char[] buffer, int index, int count)
	{
		byte[] array = new byte[count];
		int num = this.ReadBuffer(array, 0, count);
		for (int i = 0; i < num; i++)
		{
			buffer[index + i] = (char)array[i];
		}
		return num;
	}

	public int ReadBuffer(byte[] buffer, int index, int count)
	{
		return this.reader.Read(buffer, index, count);
	}

	public byte[] ReadBytes(int count)
	{
		return this.reader.ReadBytes(count);
	}

	public string PeekString(int count)
	{
		byte[] array = new byte[count];
		int length = this.ReadBuffer(array, 0, count);
		this.Seek((long)(-(long)length), SeekOrigin.Current);
		return PdfUtility.BytesToLatin1String(array);
	}

	/// <summary>
	/// Short reads are padded: with three bytes left, PeekBytes(5) returns those three followed by
	/// two zeros, and the position is left unchanged.
	/// </summary>
	public byte[] PeekBytes(int count)
	{
		byte[] array = this.GetBuffer(count);
		int i = this.ReadBuffer(array, 0, count);
		this.Seek((long)(-(long)i), SeekOrigin.Current);
		while (i < count)
		{
			array[i++] = 0;
		}
		return array;
	}

	private byte[] GetBuffer(int size)
	{
		return this.buffers[size];
	}

	public char PeekChar()
	{
		char result;
		try
		{
			byte b = this.ReadRawByte();
			this.Seek(-1L, SeekOrigin.Current);
			result = (char)b;
		}
		catch (EndOfStreamException)
		{
			result = '\uffff';
		}
		return result;
	}

	/// <summary>
	/// At end of stream this returns 255, the same value a real 0xFF byte gives, so the result
	/// alone can't tell the two apart.
	/// </summary>
	public byte PeekByte()
	{
		byte result;
		try
		{
			byte b = this.ReadRawByte();
			this.Seek(-1L, SeekOrigin.Current);
			result = b;
		}
		catch (EndOfStreamException)
		{
			result = 255;
		}
		return result;
	}

	public long Length
	{
		get
		{
			return this.length;
		}
	}

	public void Seek(long offset, SeekOrigin origin)
	{
		this.stream.Seek(offset, origin);
	}

	public bool OwnsStream
	{
		get
		{
			return this.ownsStream;
		}
	}

	public Stream BaseStream
	{
		get
		{
			return this.reader.BaseStream;
		}
	}

	/// <summary>
	/// Because the length was cached at construction, this does not see any growth of the stream
	/// after that.
	/// </summary>
	public bool EndOfStream
	{
		get
		{
			return this.stream.Position >= this.length;
		}
	}

	public long Position
	{
		get
		{
			return this.stream.Position;
		}
	}

	public void Dispose()
	{
		this.Close();
	}

	/// <summary>
	/// The underlying stream is closed only when this reader owns it and it is still readable;
	/// otherwise it stays open.
	/// </summary>
	public void Close()
	{
		if (this.reader != null)
		{
			if (this.reader.BaseStream.CanRead)
			{
				if (this.ownsStream)
				{
					this.reader.Close();
				}
			}
		}
	}
}
