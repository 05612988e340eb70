/*
 * Wraps another stream and passes every call through, counting bytes written and read so a caller
 * can tell how far output has advanced from where the inner stream stood at construction. Seeking
 * or setting Position moves the inner stream but leaves both counters untouched.
 */
using System;
using System.IO;

internal sealed class PositionTrackingStream : Stream
{
	private Stream stream;
	private long container;
	private long recordContainer;
	private readonly long recordFile;

	public PositionTrackingStream(Stream stream)
	{
		this.stream = stream;
		try
		{
			// Non-seekable streams may throw here, so the start position falls back to 0.
			this.recordFile = stream.Position;
		}
		catch
		{
			this.recordFile = 0;
		}
	}

	public Stream GetInnerStream()
	{
		return stream;
	}

	public long GetBytesWritten()
	{
		return container;
	}

	public long GetBytesRead()
	{
		return recordContainer;
	}

	/// <summary>
	/// Moves the written counter back and throws if it would drop below zero; a nested tracker is
	/// rewound by the same amount so stacked counters agree.
	/// </summary>
	public void Rewind(long count)
	{
		container -= count;
		if (container < 0)
		{
			throw new InvalidOperationException();
		}

		if (stream is PositionTrackingStream)
		{
			((PositionTrackingStream)stream).Rewind(count);
		}
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		int bytesRead = stream.Read(buffer, offset, count);
		recordContainer += bytesRead;

		return bytesRead;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		if (count == 0)
		{
			return;
		}

		stream.Write(buffer, offset, count);
		container += count;
	}

	public override bool CanRead
	{
		get { return stream.CanRead; }
	}

	public override bool CanSeek
	{
		get { return stream.CanSeek; }
	}

	public override bool CanWrite
	{
		get { return stream.CanWrite; }
	}

	public override void Flush()
	{
		stream.Flush();
	}

	public override long Length
	{
		get { return stream.Length; }
	}

	/// <summary>
	/// Start position plus bytes written: starting at 100 and writing 40 gives 140, and Rewind(10)
	/// then gives 130.
	/// </summary>
	public long GetAbsolutePosition()
	{
		return recordFile + container;
	}

	public override long Position
	{
		get { return stream.Position; }
		set { long _ = stream.Seek(value, SeekOrigin.Begin); }
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		return stream.Seek(offset, origin);
	}

	public override void SetLength(long value)
	{
		stream.SetLength(value);
	}
}
