/*
 * Wraps a stream as a read-only view whose origin is the inner stream's position at construction,
 * so Position, Length and Begin-relative seeks are measured from that point. Reads pass straight
 * through and share the inner stream's position, every write path throws NotSupportedException,
 * and disposing or closing the view disposes the inner stream.
 */
using System;
using System.Diagnostics;
using System.IO;

internal sealed class OffsetStream : Stream, IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long baseOffset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Stream inner;

	public OffsetStream(Stream stream)
	{
		baseOffset = stream.Position;
		inner = stream;
	}

	public override int ReadByte()
	{
		return inner.ReadByte();
	}

	public override void WriteByte(byte value)
	{
		throw new NotSupportedException();
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		return inner.Read(buffer, offset, count);
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		throw new NotSupportedException();
	}

	public override bool CanRead => inner.CanRead;

	public override bool CanSeek => inner.CanSeek;

	public override bool CanWrite => false;

	public override void Flush()
	{
		inner.Flush();
	}

	public override long Length => inner.Length - baseOffset;

	public override long Position
	{
		get
		{
			return inner.Position - baseOffset;
		}
		set
		{
			inner.Position = baseOffset + value;
		}
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		long target = origin == SeekOrigin.Begin ? baseOffset + offset : offset;
		// Current and End offsets are already relative to the inner stream, so only Begin is
		// shifted; with a base of 100, Seek(20, Begin) moves the inner stream to 120 and returns
		// 20.
		return inner.Seek(target, origin) - baseOffset;
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	[BoolFlag(false)]
	void IDisposable.Dispose()
	{
		try
		{
			inner.Dispose();
		}
		catch
		{
		}
	}

	public override void Close()
	{
		inner.Dispose();
	}
}
