/*
 * Wraps a DeflateStream2 built in Deflate format and forwards reads, writes, flushes and settings
 * to it. Once Close or Dispose has run, most members throw ObjectDisposedException. Seeking and
 * Length are not supported, so the stream moves forward only. The static helpers pass this type's
 * identity to the matching DeflateStream2 routines.
 */
using System;
using System.IO;
using System.IO.Compression;

internal sealed class DeflateStreamAdapter : CompressedStream, IDisposable
{
	/// <summary>
	/// The wrapped stream, created in the constructor from the caller's stream, mode, level and
	/// leaveOpen flag; all I/O and settings go through it.
	/// </summary>
	internal DeflateStream2 inner;
	/// <summary>
	/// Set by Release; the I/O members and setters check it first.
	/// </summary>
	private bool disposed;

	public DeflateStreamAdapter(Stream stream, CompressionMode mode, CompressionLevel4 level, bool leaveOpen)
	{
		inner = new DeflateStream2(stream, mode, level, Flags3.Deflate, leaveOpen);
	}

	internal TargetStream GetTarget()
	{
		return inner.Target;
	}

	internal void SetTarget(TargetStream value)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}

		inner.Target = value;
	}

	internal int GetWindowSize()
	{
		return inner.WindowSize;
	}

	internal void SetWindowSize(int value)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}

		// The window size can only change before the inner stream has allocated its buffer; after
		// that any change throws CompressionException.
		if (inner.Buffer != null)
		{
			throw new CompressionException(StringDecoder2.GetString(1580254170));
		}

		// 128 is the smallest accepted size: 64 throws, while 128 and larger values are stored.
		if (value < 128)
		{
			throw new CompressionException(string.Format(StringDecoder2.GetString(1580254093), value));
		}

		inner.WindowSize = value;
	}

	internal CompressionStrategy2 GetStrategy()
	{
		return inner.Strategy;
	}

	internal void SetStrategy(CompressionStrategy2 value)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}

		inner.Strategy = value;
	}

	internal long GetTotalIn()
	{
		return inner.Codec.TotalIn;
	}

	internal long GetTotalOut()
	{
		return inner.Codec.TotalOut;
	}

	public override void Close()
	{
		Release(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Runs its work only once, because a second call sees disposed already set. The inner stream
	/// is closed only when disposing is true and inner is not null. Close and Dispose both call it
	/// with true.
	/// </summary>
	protected void Release(bool disposing)
	{
		if (!disposed)
		{
			if (disposing && inner != null)
			{
				inner.Close();
			}

			disposed = true;
		}
	}

	public override bool CanRead
	{
		get
		{
			if (disposed)
			{
				throw new ObjectDisposedException(StringDecoder2.GetString(1580254158));
			}

			return inner.BaseStream.CanRead;
		}
	}

	public override bool CanSeek
	{
		get
		{
			return false;
		}
	}

	public override bool CanWrite
	{
		get
		{
			if (disposed)
			{
				throw new ObjectDisposedException(StringDecoder2.GetString(1580254158));
			}

			return inner.BaseStream.CanWrite;
		}
	}

	public override void Flush()
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}

		inner.Flush();
	}

	public override long Length
	{
		get
		{
			throw new NotSupportedException();
		}
	}

	public override long Position
	{
		get
		{
			// Position is the codec's running byte count: TotalOut in writer mode, TotalIn in
			// reader mode, and 0 in any other mode.
			if (inner.Mode == DeflateStream2.StreamMode.Writer)
			{
				return inner.Codec.TotalOut;
			}

			if (inner.Mode == DeflateStream2.StreamMode.Reader)
			{
				return inner.Codec.TotalIn;
			}

			return 0L;
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}

		return inner.Read(buffer, offset, count);
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}

		inner.Write(buffer, offset, count);
	}

	/// <summary>
	/// These four helpers hold no state; each delegates to DeflateStream2 and passes
	/// typeof(DeflateStreamAdapter).
	/// </summary>
	public static byte[] ReadBytes(string text)
	{
		return DeflateStream2.ReadBytes(text, typeof(DeflateStreamAdapter));
	}

	public static byte[] Decompress(byte[] data)
	{
		return DeflateStream2.Decompress(data, typeof(DeflateStreamAdapter));
	}

	public static string ReadString(byte[] data)
	{
		return DeflateStream2.ReadString(data, typeof(DeflateStreamAdapter));
	}

	public static byte[] Compress(byte[] data)
	{
		return DeflateStream2.Compress(data, typeof(DeflateStreamAdapter));
	}

	public void Dispose()
	{
		Release(true);
		GC.SuppressFinalize(this);
	}
}
