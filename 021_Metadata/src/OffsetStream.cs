/*
 * Presents a readable stream as if it began where it stood when wrapped. Position, Length and Seek
 * are shifted by that start, while reads pass straight through and writes are refused.
 */
using System;
using System.IO;

internal sealed class OffsetStream : Stream, IDisposable
{
	private readonly long startPosition;

	private Stream baseStream;

	public OffsetStream(Stream stream)
	{
		// Captured once, so wrap the stream at the intended origin: with a start of 100, an
		// underlying position of 130 reads as 30.
		startPosition = stream.Position;
		baseStream = stream;
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		return baseStream.Read(buffer, offset, count);
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		throw new NotSupportedException();
	}

	public override bool CanRead => baseStream.CanRead;

	public override bool CanSeek => baseStream.CanSeek;

	public override bool CanWrite => false;

	public override void Flush()
	{
		baseStream.Flush();
	}

	public override long Length => baseStream.Length - startPosition;

	public override long Position
	{
		get
		{
			return baseStream.Position - startPosition;
		}
		set
		{
			baseStream.Position = startPosition + value;
		}
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		// Only Begin needs shifting, because Current and End offsets are already relative to
		// points the base stream knows.
		long target = origin == SeekOrigin.Begin ? startPosition + offset : offset;
		return baseStream.Seek(target, origin) - startPosition;
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	void IDisposable.Dispose()
	{
		Close();
	}

	public override void Close()
	{
		base.Close();
	}
}
