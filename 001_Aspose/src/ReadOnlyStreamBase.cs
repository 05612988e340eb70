/*
 * Base for forward-only readable streams. It reports readable, not seekable and not writable,
 * builds the block Read out of repeated ReadByte calls, and throws NotSupportedException for
 * length, position, seeking and writing.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

internal abstract class ReadOnlyStreamBase : Stream
{
	protected ReadOnlyStreamBase()
	{
	}

	public sealed override bool CanRead
	{
		get
		{
			return true;
		}
	}

	public sealed override bool CanSeek
	{
		get
		{
			return false;
		}
	}

	public sealed override bool CanWrite
	{
		get
		{
			return false;
		}
	}

	public override Task CopyToAsync(Stream destination, int bufferSize, CancellationToken cancellationToken)
	{
		return StreamUtil.CopyToAsync(this, destination, bufferSize, cancellationToken);
	}

	public sealed override void Flush()
	{
	}

	public sealed override long Length
	{
		get
		{
			throw new NotSupportedException();
		}
	}

	public sealed override long Position
	{
		get
		{
			throw new NotSupportedException();
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// Subclasses must override ReadByte. Stream's default ReadByte reads through Read, and Read
	/// here calls ReadByte, so without an override the two methods would recurse.
	/// </summary>
	public override int Read(byte[] buf, int offset, int count)
	{
		StreamUtil.ValidateBuffer(buf, offset, count);
		int num = 0;
		try
		{
			while (num < count)
			{
				int num2 = this.ReadByte();
				if (num2 < 0)
				{
					// A negative ReadByte result means end of stream, so asking for 8 bytes when
					// only 3 remain returns 3.
					break;
				}
				buf[offset + num++] = (byte)num2;
			}
		}
		catch (IOException)
		{
			// An IOException after some bytes have been copied is swallowed and the partial count
			// returned, so data already read is kept; only a failure before the first byte
			// propagates.
			if (num == 0)
			{
				throw;
			}
		}
		return num;
	}

	public sealed override long Seek(long offset, SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public sealed override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	public sealed override void Write(byte[] buf, int offset, int count)
	{
		throw new NotSupportedException();
	}
}
