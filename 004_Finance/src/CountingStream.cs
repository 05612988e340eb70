/*
 * Wraps another stream, forwarding every call and counting the bytes read and written through it.
 * GetAbsolutePosition adds the write count to the inner position captured at construction, so it
 * tracks writes only and ignores Seek or Position changes made through the wrapper.
 */
using System;
using System.IO;

internal sealed class CountingStream : Stream
{
	private Stream inner;

	private long bytesWritten;

	private long bytesRead;

	private long startPosition;

	public CountingStream(Stream inner)
	{
		this.inner = inner;
		try
		{
			// Non-seekable streams can throw on Position; the start is then taken as 0.
			this.startPosition = this.inner.Position;
		}
		catch
		{
			this.startPosition = 0L;
		}
	}

	public Stream GetInner()
	{
		return this.inner;
	}

	public long GetBytesWritten()
	{
		return this.bytesWritten;
	}

	public long GetBytesRead()
	{
		return this.bytesRead;
	}

	/// <summary>
	/// Lowers the write count and, when the inner stream is another CountingStream, rewinds that
	/// one by the same amount so nested counts stay aligned; no stream position moves. A count
	/// below zero throws InvalidOperationException.
	/// </summary>
	public void RewindBy(long count)
	{
		this.bytesWritten -= count;
		if (this.bytesWritten < 0L)
		{
			throw new System.InvalidOperationException();
		}
		if (this.inner is CountingStream)
		{
			((CountingStream)this.inner).RewindBy(count);
		}
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		int num = this.inner.Read(buffer, offset, count);
		this.bytesRead += (long)num;
		return num;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		if (count == 0)
		{
			return;
		}
		this.inner.Write(buffer, offset, count);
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

	public long GetAbsolutePosition()
	{
		return this.startPosition + this.bytesWritten;
	}

	public override long Position
	{
		get
		{
			return this.inner.Position;
		}
		set
		{
			this.inner.Seek(value, System.IO.SeekOrigin.Begin);
		}
	}

	public override long Seek(long offset, System.IO.SeekOrigin origin)
	{
		return this.inner.Seek(offset, origin);
	}

	public override void SetLength(long value)
	{
		this.inner.SetLength(value);
	}
}
