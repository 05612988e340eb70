/*
 * Wraps a stream so that only the array Write overload passes through to it; reads, seeking,
 * SetLength, WriteByte and setting Position throw InvalidOperationException. Flush and Close do
 * nothing, so this wrapper never flushes or closes the inner stream. Length and the Position
 * getter still report the inner stream's values.
 */
using System;
using System.Diagnostics;
using System.IO;

internal class WriteOnlyStreamWrapper : Stream
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected readonly Stream innerStream;

	internal WriteOnlyStreamWrapper(Stream stream)
	{
		innerStream = stream;
	}

	public override void Flush()
	{
	}

	[ConditionalWrite(true)]
	public override void Close()
	{
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new InvalidOperationException();
	}

	public override void SetLength(long value)
	{
		throw new InvalidOperationException();
	}

	public override int ReadByte()
	{
		throw new InvalidOperationException();
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		throw new InvalidOperationException();
	}

	[ConditionalWrite(true)]
	public override void WriteByte(byte value)
	{
		throw new InvalidOperationException();
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		innerStream.Write(buffer, offset, count);
	}

	public override bool CanRead => false;

	public override bool CanSeek => false;

	public override bool CanWrite => true;

	public override long Length => innerStream.Length;

	public override long Position
	{
		get
		{
			return innerStream.Position;
		}
		set
		{
			throw new InvalidOperationException();
		}
	}
}
