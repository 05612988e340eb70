/*
 * Presents a DeflateCore codec as a forward-only Stream. Read, Write and Flush pass straight to
 * the codec, which holds the underlying stream. Most members throw ObjectDisposedException once
 * the disposed flag is set. Seeking, Length and setting Position are not supported. The options,
 * buffer size and byte counters read or set codec fields directly. The static helpers route a
 * string or byte array through DeflateCore helpers and a MemoryStream, compressing with level 0
 * and decompressing with level 1.
 */
using System;
using System.IO;

internal sealed partial class CompressionStream4 : Stream
{
	internal DeflateCore codec;

	private bool disposed;

	public override bool CanRead
	{
		get
		{
			if (disposed)
			{
				throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));
			}
			return codec.fjrz.CanRead;
		}
	}

	public override bool CanSeek => false;

	public override bool CanWrite
	{
		get
		{
			if (disposed)
			{
				throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));
			}
			return codec.fjrz.CanWrite;
		}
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
			// Position reports whichever running counter fits the codec's fjrq mode: akwb when it
			// is 0, akvx when it is 1, and otherwise 0. GetBytesOut and GetBytesIn expose the same
			// two counters without that check.
			if (codec.fjrq == (DeflateCore.tuf)0)
			{
				return codec.fjrp.akwb;
			}
			if (codec.fjrq == (DeflateCore.tuf)1)
			{
				return codec.fjrp.akvx;
			}
			return 0L;
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	public CompressionStream4(Stream stream, CompressionLevel2 level, CompressionStrategy strategy, bool leaveOpen)
	{
		codec = new DeflateCore(stream, level, strategy, (WindowBits)1950, leaveOpen);
	}

	public StreamHeader GetOptions()
	{
		return codec.fjrr;
	}

	public void SetOptions(StreamHeader value)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));
		}
		codec.fjrr = value;
	}

	public int GetBufferSize()
	{
		return codec.fjrx;
	}

	public void SetBufferSize(int size)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));
		}
		// The size can only change while the codec's fjrw is still null. Once fjrw is set, the
		// call throws a ValidationException.
		if (codec.fjrw != null)
		{
			throw new ValidationException(StringDecoder2.GetString(1580254170));
		}
		// The minimum is 1024. For example, 512 throws with both numbers in the message, while
		// 1024 is stored.
		if (size < 1024)
		{
			throw new ValidationException(string.Format(StringDecoder2.GetString(1579496602), size, 1024));
		}
		codec.fjrx = size;
	}

	public long GetBytesIn()
	{
		return codec.fjrp.akvx;
	}

	public long GetBytesOut()
	{
		return codec.fjrp.akwb;
	}

	public override void Flush()
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));
		}
		codec.Flush();
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));
		}
		return codec.Read(buffer, offset, count);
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
			throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));
		}
		codec.Write(buffer, offset, count);
	}

	public static byte[] CompressString(string text)
	{
		using MemoryStream memoryStream = new MemoryStream();
		// The compressed bytes are read back from the MemoryStream after the DeflateCore helper
		// has written the input through the compressor wrapped around it.
		Stream compressor = new CompressionStream4(memoryStream, (CompressionLevel2)0, (CompressionStrategy)9);
		DeflateCore.fjsp(text, compressor);
		return memoryStream.ToArray();
	}

	public static byte[] CompressBytes(byte[] data)
	{
		using MemoryStream memoryStream = new MemoryStream();
		Stream compressor = new CompressionStream4(memoryStream, (CompressionLevel2)0, (CompressionStrategy)9);
		DeflateCore.fjsq(data, compressor);
		return memoryStream.ToArray();
	}

	public static string DecompressToString(byte[] data)
	{
		using MemoryStream input = new MemoryStream(data);
		Stream decompressor = new CompressionStream4(input, (CompressionLevel2)1);
		// The decompressor reads from a MemoryStream over the same array that is also passed to
		// the helper.
		return DeflateCore.fjsr(data, decompressor);
	}

	public static byte[] DecompressBytes(byte[] data)
	{
		using MemoryStream input = new MemoryStream(data);
		Stream decompressor = new CompressionStream4(input, (CompressionLevel2)1);
		return DeflateCore.fjss(data, decompressor);
	}
}
