/*
 * Abstract stream that forwards seeking, length, position and flushing to a wrapped stream but
 * refuses Read and Write with NotSupportedException, so subclasses must override those to move
 * data. ToBytes hands the inner stream to FormatRegistry.ReadAllBytes. Disposing closes and
 * disposes the inner stream, so the wrapper owns it.
 */
using System;
using System.IO;

internal abstract class StreamWrapper : Stream
{
	protected Stream innerStream;

	protected StreamWrapper(Stream baseStream)
	{
		this.innerStream = baseStream;
	}

	public byte[] ToBytes()
	{
		return FormatRegistry.ReadAllBytes(this.innerStream);
	}

	public override void Flush()
	{
		this.innerStream.Flush();
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		return this.innerStream.Seek(offset, origin);
	}

	public override void SetLength(long value)
	{
		this.innerStream.SetLength(value);
	}

	public override bool CanSeek
	{
		get
		{
			return this.innerStream.CanSeek;
		}
	}

	public override long Length
	{
		get
		{
			return this.innerStream.Length;
		}
	}

	public override long Position
	{
		get
		{
			return this.innerStream.Position;
		}
		set
		{
			this.innerStream.Position = value;
		}
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		throw new NotSupportedException();
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		throw new NotSupportedException();
	}

	protected override void Dispose(bool disposing)
	{
		// The inner stream is released only on explicit disposal; the finalizer path leaves it
		// alone.
		if (disposing)
		{
			this.innerStream.Close();
			this.innerStream.Dispose();
		}
	}
}
