using System;
using System.IO;

internal class PushbackBufferStream : BufferedStreamBase
{
	protected internal byte[] buffer;

	protected internal int position;

	protected int limit;

	public PushbackBufferStream(BufferedStreamBase stream, int size)
		: base(stream)
	{
		if (size <= 0)
		{
			throw new ArgumentException(StringTable5.Lookup(-844229730));
		}
		buffer = new byte[size];
		// position equal to buffer.Length means nothing is pushed back; unread bytes fill the
		// buffer downward from its end.
		position = size;
	}

	public PushbackBufferStream(BufferedStreamBase stream, int readLimit, bool limited)
		: this(stream, 1)
	{
		limit = readLimit;
	}

	public virtual int ReadBufferedByte()
	{
		// Once the base position passes limit, reads report end of stream. limit is 0 unless the
		// three-argument constructor sets it.
		if (base.Position > limit)
		{
			return -1;
		}
		EnsureOpen();
		if (position < buffer.Length)
		{
			return buffer[position++] & 0xFF;
		}
		return base.ReadByte();
	}

	public override int ReadByte()
	{
		return ReadBufferedByte();
	}

	public override int Read(byte[] target, int offset, int length)
	{
		EnsureOpen();
		if (target == null)
		{
			throw new NullReferenceException();
		}
		if (offset < 0 || length < 0 || length > target.Length - offset)
		{
			throw new IndexOutOfRangeException();
		}
		if (length == 0)
		{
			return 0;
		}
		// Pushed-back bytes are served first, and only the remainder comes from the underlying
		// stream.
		int num = buffer.Length - position;
		if (num > 0)
		{
			if (length < num)
			{
				num = length;
			}
			Array.Copy(buffer, position, target, offset, num);
			position += num;
			offset += num;
			length -= num;
		}
		if (length > 0)
		{
			length = base.Read(target, offset, length);
			if (length == -1)
			{
				return (num != 0) ? num : (-1);
			}
			return num + length;
		}
		return num;
	}

	public virtual void UnreadByte(int value)
	{
		EnsureOpen();
		// The buffer is full once position reaches 0.
		if (position == 0)
		{
			throw new IOException(StringTable5.Lookup(-844229714));
		}
		buffer[--position] = (byte)value;
	}

	public virtual void UnreadRange(byte[] source, int offset, int length)
	{
		EnsureOpen();
		// The whole range must fit; e.g. with 3 free slots, unreading 4 bytes throws and leaves
		// the buffer unchanged.
		if (length > position)
		{
			throw new IOException(StringTable5.Lookup(-844229714));
		}
		// Order is kept, so source[offset] is the next byte read.
		position -= length;
		Array.Copy(source, offset, buffer, position, length);
	}

	public virtual void UnreadBytes(byte[] source)
	{
		UnreadRange(source, 0, source.Length);
	}

	public override int Skip(int length)
	{
		EnsureOpen();
		if (length <= 0)
		{
			return 0;
		}
		// Buffered bytes are skipped first, then the rest from the underlying stream.
		int num = buffer.Length - position;
		if (num > 0)
		{
			if (length < num)
			{
				num = length;
			}
			position += num;
			length -= num;
		}
		if (length > 0)
		{
			num += base.Skip(length);
		}
		return num;
	}
}
