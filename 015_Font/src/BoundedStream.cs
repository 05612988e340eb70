/*
 * Wraps a stream and passes every read, write, seek, flush and length change straight through to
 * it, while also tracking its own position curPos. That position is checked against Low and Up,
 * which are the base stream's position and length at construction. Position and Length still
 * report the base stream, so the tracked range shows only through GetBoundedLength (Up - Low).
 * Writes past Up raise it, and SetLength resets it relative to Low.
 */
using System.IO;

internal sealed class BoundedStream : Stream
{
	Stream Stream;
	long Up;
	long Low;
	long curPos;
	
	public BoundedStream(Stream stream)
	{
		Stream = stream;
		Low = stream.Position;
		curPos = stream.Position;
		Up = stream.Length;
	}
	
	internal Stream GetBaseStream()
	{
		return this.Stream;
	}
	
	public override bool CanRead
	{
		get { return Stream.CanRead; }
	}

	public override bool CanSeek
	{
		get { return Stream.CanSeek; }
	}

	public override bool CanWrite
	{
		get { return Stream.CanWrite; }
	}
	
	public override long Length
	{
		get { return Stream.Length; }
	}
	
	internal long GetBoundedLength()
	{
		return Up - Low;
	}
	
	public override long Position
	{
		get { return Stream.Position; }
		set { Stream.Position = value; }
	}

	public override void Flush()
	{
		Stream.Flush();
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		// curPos advances by the requested count capped at Up, whatever the base Read returns;
		// with Up=100, curPos=95 and count=10 it becomes 100.
		long available = Up - curPos;
		if (available > count) available = count;
		if (available > 0)
			curPos += available;
		return Stream.Read(buffer, offset, count);
	}

	public override int ReadByte()
	{
		if (curPos < Up) curPos++;
		return Stream.ReadByte();
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		switch(origin)
		{
			case SeekOrigin.Begin:
				// The tracked position counts from Low, while the base Seek below counts offset
				// from its own origin; with Low=40 and offset=10, curPos becomes 50.
				long tempPos1 = Low + (int)offset;
				if (offset >= 0 && tempPos1 >= Low)
					curPos = tempPos1;
				break;
			case SeekOrigin.Current:
				long tempPos2 = curPos + (int)offset;
				if (curPos + offset >= Low)
					if (tempPos2 >= Low)
						curPos = tempPos2;
				break;
			case SeekOrigin.End:
				long tempPos3 = Up + (int)offset;
				if (Up + offset >= Low && tempPos3 >= Low)
					curPos = tempPos3;
				break;
		}
		
		return Stream.Seek(offset, origin);
	}

	public override void SetLength(long value)
	{
		Up = Low + (int)value;
		Stream.SetLength(value);
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		long tempPos = curPos + count;
		if (tempPos >= 0)
		{
			if (tempPos > Up)
				Up = tempPos;
			curPos = tempPos;
		}
		
		Stream.Write(buffer, offset, count);
	}
	
	public override void WriteByte(byte value)
	{
		if (curPos >= Up)
			Up = curPos + 1;
		curPos++;
		Stream.WriteByte(value);
	}
}
