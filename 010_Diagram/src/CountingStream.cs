/*
 * Wraps a stream, forwards every operation to it and keeps separate tallies of bytes read and
 * written. UndoWrite takes bytes back off the write tally, and off the tally of each nested
 * CountingStream too, so every layer's count stays in step.
 */
using System;
using System.Diagnostics;
using System.IO;

internal sealed class CountingStream : Stream
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Stream inner;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long bytesWritten;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long bytesRead;

	public CountingStream(Stream inner)
	{
		this.inner = inner;
	}

	public long GetBytesWritten()
	{
		return this.bytesWritten;
	}

	public void UndoWrite(long count)
	{
		// Throws InvalidOperationException when more is undone than was ever counted.
		this.bytesWritten -= count;
		if (this.bytesWritten < 0L)
		{
			throw new InvalidOperationException();
		}
		if (this.inner is CountingStream)
		{
			((CountingStream)this.inner).UndoWrite(count);
		}
	}

	public override int Read(byte[] array, int offset, int count)
	{
		int num = this.inner.Read(array, offset, count);
		// Adds the number of bytes actually read, which can be less than count.
		this.bytesRead += (long)num;
		return num;
	}

	public override void Write(byte[] array, int offset, int count)
	{
		this.inner.Write(array, offset, count);
		// Counted only after the inner write returns, so a write that throws adds nothing.
		this.bytesWritten += (long)count;
	}

	public override bool CanRead
	{
		get
		{
			return this.inner.CanRead;
		}
	}

	public override bool CanSeek
	{
		get
		{
			return this.inner.CanSeek;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return this.inner.CanWrite;
		}
	}

	public override void Flush()
	{
		this.inner.Flush();
	}

	public override long Length
	{
		get
		{
			return this.inner.Length;
		}
	}

	public override long Position
	{
		get
		{
			return this.inner.Position;
		}
		set
		{
			this.inner.Seek(value, SeekOrigin.Begin);
		}
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		return this.inner.Seek(offset, origin);
	}

	public override void SetLength(long value)
	{
		this.inner.SetLength(value);
	}
}
