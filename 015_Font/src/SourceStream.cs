using System;
using System.IO;
using System.Text;

/// <summary>
/// Abstract byte buffer with a data length and a capacity. Subclasses hold the bytes. Reads stop at
/// the length and writes stop at the capacity, and writing past the length grows it up to the
/// furthest byte written.
/// </summary>
internal abstract class SourceStream
{
	private int _capacity;
	private int _size;
	private bool _resizable;

	protected abstract void WriteByteAt(int offset, byte value);
	protected abstract int WriteRangeAt(int offset, byte[] array, int arrayOffset, int count);

	protected abstract int ReadByteAt(int offset);
	protected abstract int ReadRangeAt(int offset, byte[] array, int arrayOffset, int count);

	public abstract void Clear();
	
	protected SourceStream(int size, int capacity, bool resizable)
	{
		// Capacity must be set before SetLength, which clamps to it. In the other order the length
		// would be clamped against zero.
		this._capacity = capacity;
		this.SetLength(size);
		this._resizable = resizable;
	}

    private static int CopyBufferSize = 8192;


    /// <summary>
    /// Gets the byte.
    /// </summary>
    /// <param name="offset">The offset.</param>
    /// <returns></returns>
    public int ReadUnsignedByte(int offset)
	{
		// Returns -1 for positions outside the data, so a missing byte differs from 0xFF.
		if (offset >= GetLength() || offset < 0)
			return -1;
		else
			return ReadByteAt(offset) & 0xFF;
	}

	/// <summary>
	/// Gets the array.
	/// </summary>
	/// <param name="Index">The index.</param>
	/// <param name="array">The array.</param>
	/// <returns></returns>
	public int ReadInto(int Index, byte[] array)
	{
		return ReadRange(Index, array, 0, array.Length);
	}

	/// <summary>
	/// Gets the array.
	/// </summary>
	/// <param name="position">The position.</param>
	/// <param name="array">The array.</param>
	/// <param name="index">The index.</param>
	/// <param name="length">The length.</param>
	/// <returns></returns>
	public int ReadRange(int position, byte[] array, int index, int length)
	{
		// Reading at or past the end returns 0 rather than throwing, which ends the copy and dump
		// loops. For example, length 10, position 8 and a 5-byte request read 2 bytes.
		if (position < 0 || position >= GetLength())
			return 0;
		int size = Math.Min(length, GetLength() - position);
		return ReadRangeAt(position, array, index, size);
	}

	/// <summary>
	/// Gets the size.
	/// </summary>
	/// <returns>The size.</returns>
	public int GetLength()
	{
		return _size;
	}

	/// <summary>
	/// Gets the capacity.
	/// </summary>
	/// <returns>The capacity.</returns>
	public int GetCapacity()
	{
		return _capacity;
	}

	/// <summary>
	/// Gets whether the buffer may grow.
	/// </summary>
	/// <returns>The growth flag.</returns>
	public bool GetAllowGrowth()
	{
		return _resizable;
	}

	/// <summary>
	/// Sets the size, limited by the capacity.
	/// </summary>
	/// <param name="length">The size.</param>
	/// <returns></returns>
	public int SetLength(int length)
	{
		// For example, capacity 100 and SetLength(150) give 100.
		_size = Math.Min(length, _capacity);
		return _size;
	}

	/// <summary>
	/// Sets the array.
	/// </summary>
	/// <param name="position">The position.</param>
	/// <param name="value">The value.</param>
	public void WriteUnsignedByte(int position, byte value)
	{
		// Unlike reads, a position outside the capacity throws. A position past the length extends
		// the length to position + 1.
		if (position >= GetCapacity() || position < 0)
			throw new IndexOutOfRangeException(StringDecoder.GetString(1905184724));
		WriteByteAt(position, value);
		_size = Math.Max(_size, position + 1);
	}

	/// <summary>
	/// Sets the array.
	/// </summary>
	/// <param name="position">The position.</param>
	/// <param name="array">The array.</param>
	/// <returns></returns>
	public int Write(int position, byte[] array)
	{
		return WriteRange(position, array, 0, array.Length);
	}

	/// <summary>
	/// Sets the array.
	/// </summary>
	/// <param name="position">The position.</param>
	/// <param name="array">The array.</param>
	/// <param name="index">The index.</param>
	/// <param name="length">The length.</param>
	/// <returns></returns>
	public int WriteRange(int position, byte[] array, int index, int length)
	{
		if (position < 0 || position >= GetCapacity())
			throw new IndexOutOfRangeException(StringDecoder.GetString(1905184724));
		// Writes are cut at the capacity, so the result can be short. For example, capacity 100,
		// position 95 and 10 bytes write 5.
		int size = Math.Min(length, GetCapacity() - position);
		int writen = WriteRangeAt(position, array, index, size);
		_size = Math.Max(_size, position + writen);
		return writen;
	}

	/// <summary>
	/// Copies the whole content to another buffer.
	/// </summary>
	/// <param name="target">The target buffer.</param>
	/// <returns></returns>
	public int CopyTo(SourceStream target)
	{
		return CopyRangeTo(target, 0, GetLength());
	}

	/// <summary>
	/// Copies a range to the start of another buffer.
	/// </summary>
	/// <param name="target">The target buffer.</param>
	/// <param name="index">The index.</param>
	/// <param name="length">The length.</param>
	/// <returns></returns>
	public int CopyRangeTo(SourceStream target, int index, int length)
	{
		// Always writes from position 0 of the target.
		return CopyChunks(0, target, index, length);
	}

	/// <summary>
	/// Copies a range to another buffer in chunks.
	/// </summary>
	/// <param name="targetIndex">The position in the target buffer.</param>
	/// <param name="target">The target buffer.</param>
	/// <param name="index">The index.</param>
	/// <param name="length">The length.</param>
	/// <returns></returns>
	public int CopyChunks(int targetIndex, SourceStream target, int index, int length)
	{
		// Copies through an 8192-byte buffer and stops when ReadRange returns 0, either at the
		// source end or once length reaches 0. The target throws if a chunk starts at or past its
		// capacity.
		byte[] array = new byte[CopyBufferSize];
		int read = 0;
		int copied = 0;
		int count = Math.Min(array.Length, length);
		while ((read = ReadRange(copied + index, array, 0, count)) > 0)
		{
			target.WriteRange(copied + targetIndex, array, 0, read);
			copied += read;
			length -= read;
			count = Math.Min(array.Length, length);
		}

		return copied;
	}

	/// <summary>
	/// Saves to stream.
	/// </summary>
	/// <param name="stream">The stream.</param>
	/// <returns></returns>
	public int WriteTo(StreamWriter stream)
	{
		return WriteRangeTo(stream, 0, GetLength());
	}

    /// <summary>
    /// Saves to stream.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <param name="Index">The index.</param>
    /// <param name="length">The length.</param>
    /// <returns></returns>
    public virtual int WriteRangeTo(StreamWriter stream, int Index, int length)
	{
		int Size;
	    var result = 0;

        byte[] array = new byte[CopyBufferSize];
		// Each chunk is at most 8192 bytes and never more than the rest of length.
		while ((Size = ReadRange(Index, array, 0, Math.Min(array.Length, length - result))) > 0)
		{
			// Bytes go to the writer's underlying stream, not through its text encoding.
			stream.BaseStream.Write(array, 0, Size);
			Index += Size;
            result += Size;
		}
		
		return result;
	}

    /// <summary>
    /// Loads from a stream.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <param name="length">The length.</param>
    public void ReadFrom(StreamReader stream, int length)
	{
		byte[] array = new byte[CopyBufferSize];
		int read = 0;
		int position = 0;
		int count = Math.Min(array.Length, length);
		// Bytes come from the reader's underlying stream, not from its decoded characters. Reading
		// stops at end of stream or after length bytes.
		while ((read = stream.BaseStream.Read(array, 0, count)) > 0)
		{
			// A short write means the capacity was reached, and that throws instead of dropping
			// bytes quietly.
			if (WriteRange(position, array, 0, read) != read)
				throw new IOException(StringDecoder.GetString(1905184783));
			position += read;
			length -= read;
			count = Math.Min(array.Length, length);
		}
	}
	
	/// <summary>
	/// Loads from a stream.
	/// </summary>
	/// <param name="stream">The stream.</param>
	public void ReadAllFrom(StreamReader stream)
	{
		// Always fills from position 0 and reads until the stream ends.
		byte[] array = new byte[CopyBufferSize];
		int count = 0;
		int position = 0;
		int n = array.Length;
		while ((count = stream.BaseStream.Read(array, 0, n)) > 0)
		{
			if (WriteRange(position, array, 0, count) != count)
				throw new IOException(StringDecoder.GetString(1905184783));
			position += count;
		}
	}

	/// <summary>
	/// Dumps the specified m index.
	/// </summary>
	/// <param name="mIndex">Index of the m.</param>
	/// <param name="mLength">Length of the m.</param>
	/// <returns></returns>
	public string DumpRange(int mIndex, int mLength)
	{
		// -1 means the whole data, and any count is then clamped to the length.
		if (mLength == -1)
			mLength = GetLength() - mIndex;
		mLength = Math.Min(mLength, GetLength());
		
		StringBuilder builder = new StringBuilder();
		builder.Append(StringDecoder.GetString(1905184810) + _size.ToString() + StringDecoder.GetString(1905184816) +
		               GetCapacity().ToString() + StringDecoder.GetString(1905191967));
		if (mLength > 0)
			builder.Append('\n');
		
		for (int i = 0; i < mLength; i++)
		{
			int value = ReadUnsignedByte(i + mIndex);
			// Values below 16 get a leading zero.
			if (value < 16)
				builder.Append('0');
			builder.Append(string.Format(StringDecoder.GetString(1905184831), value));
			
			builder.Append(' ');
			
			// Breaks the line after every 16th byte: i = 15, 31, and so on.
			if (i > 0 && (i + 1) % 16 == 0)
				builder.Append('\n');
		}
		
		return builder.ToString();
	}

	/// <summary>
	/// Dumps this instance.
	/// </summary>
	/// <returns></returns>
	public string DumpAll()
	{
		return DumpRange(0, 0);
	}
}
