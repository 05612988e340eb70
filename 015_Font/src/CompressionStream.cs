/*
 * Wraps a GZStreamer set up for raw deflate and exposes it as a Stream. Reads, writes and flushes
 * go straight to it, and the accessors expose its flush mode, buffer size, options and byte
 * counters. Setters and I/O members check isDisposed first and throw ObjectDisposedException.
 * Seeking, Length and setting Position are not supported. The static helpers build a stream over a
 * MemoryStream, pass it to a GZStreamer helper and return the result, disposing the MemoryStream
 * in finally.
 */
using System;
using System.IO;

internal sealed partial class CompressionStream : Stream
{
	/// <summary>
	/// All codec state lives in core; this class keeps only the base stream and the disposed flag.
	/// </summary>
	internal GZStreamer core;

	internal Stream baseStream;

	private bool isDisposed;

	public CompressionStream(Stream argStream, CodecMode argMode, ByteSource argLevel, bool argLeaveOpen)
	{
		this.baseStream = argStream;
		// argStream goes to the streamer directly, and argLeaveOpen is passed on to it.
		this.core = new GZStreamer(argStream, argMode, argLevel, StreamFlavor.Deflate, argLeaveOpen);
	}

	public FlushMode GetMode()
	{
		return this.core.flushMode;
	}

	public void SetMode(FlushMode value)
	{
		if (this.isDisposed)
		{
			throw new ObjectDisposedException(StringDecoder.GetString(1905173474));
		}
		this.core.flushMode = value;
	}

	public int GetBufferSize()
	{
		return this.core.bufferSize;
	}

	/// <summary>
	/// The size can change only while core has no workingBuffer, because once that buffer exists it
	/// keeps its size. Values below 1024 are rejected, so 512 throws and 1024 is accepted.
	/// </summary>
	public void SetBufferSize(int interval)
	{
		if (this.isDisposed)
		{
			throw new ObjectDisposedException(StringDecoder.GetString(1905173474));
		}
		if (this.core.workingBuffer != null)
		{
			throw new ZlibException(StringDecoder.GetString(1905173494));
		}
		if (interval < 1024)
		{
			throw new ZlibException(String.Format(StringDecoder.GetString(1905173535), interval, 1024));
		}
		this.core.bufferSize = interval;
	}

	public CompressionOptions GetTrailer()
	{
		return this.core.compressionOptions;
	}

	public void SetTrailer(CompressionOptions value)
	{
		if (this.isDisposed)
		{
			throw new ObjectDisposedException(StringDecoder.GetString(1905173474));
		}
		this.core.compressionOptions = value;
	}

	/// <summary>
	/// Counters come straight from the codec, so they reflect bytes it has processed so far.
	/// </summary>
	public long GetTotalOut()
	{
		return this.core.codec.TotalBytesOut;
	}

	public long GetTotalIn()
	{
		return this.core.codec.TotalBytesIn;
	}

	public override bool CanRead
	{
		get
		{
			if (this.isDisposed)
			{
				throw new ObjectDisposedException(StringDecoder.GetString(1905173474));
			}
			return this.core.stream.CanRead;
		}
	}

	/// <summary>
	/// Reports false without checking isDisposed, unlike CanRead and CanWrite.
	/// </summary>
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
			if (this.isDisposed)
			{
				throw new ObjectDisposedException(StringDecoder.GetString(1905173474));
			}
			return this.core.stream.CanWrite;
		}
	}

	public override void Flush()
	{
		if (this.isDisposed)
		{
			throw new ObjectDisposedException(StringDecoder.GetString(1905173474));
		}
		this.core.Flush();
	}

	public override long Length
	{
		get
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// For a writer this is the input consumed: writing 100 bytes gives 100, not the compressed
	/// size. For a reader it is the bytes produced. A streamer in neither mode gives 0.
	/// </summary>
	public override long Position
	{
		get
		{
			if (this.core.streamMode == GZStreamer.StreamMode.Writer)
			{
				return this.core.codec.TotalBytesIn;
			}
			if (this.core.streamMode == GZStreamer.StreamMode.Reader)
			{
				return this.core.codec.TotalBytesOut;
			}
			return 0L;
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	public override int Read(byte[] array, int offset, int count)
	{
		if (this.isDisposed)
		{
			throw new ObjectDisposedException(StringDecoder.GetString(1905173474));
		}
		return this.core.Read(array, offset, count);
	}

	public override long Seek(long offSet, SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	public override void Write(byte[] array, int offset, int count)
	{
		if (this.isDisposed)
		{
			throw new ObjectDisposedException(StringDecoder.GetString(1905173474));
		}
		this.core.Write(array, offset, count);
	}

	/// <summary>
	/// Compresses at BestCompression into an in-memory buffer and returns its contents.
	/// </summary>
	public static byte[] CompressString(string argString)
	{
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			Stream baseStream = new CompressionStream(memoryStream, CodecMode.Compress, ByteSource.BestCompression);
			GZStreamer.CompressString(argString, baseStream);
			// The bytes are copied out with ToArray before the finally block disposes the
			// MemoryStream.
			return memoryStream.ToArray();
		}
		finally
		{
			memoryStream.Dispose();
		}
	}

	public static byte[] CompressBytes(byte[] argBytes)
	{
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			Stream baseStream = new CompressionStream(memoryStream, CodecMode.Compress, ByteSource.BestCompression);
			byte[] array = argBytes;
			GZStreamer.CompressBuffer(array, baseStream);
			return memoryStream.ToArray();
		}
		finally
		{
			memoryStream.Dispose();
		}
	}

	public static string DecompressToString(byte[] array)
	{
		// The input array backs the MemoryStream and is also handed to the GZStreamer helper along
		// with the stream.
		MemoryStream memoryStream = new MemoryStream(array);
		try
		{
			Stream baseStream = new CompressionStream(memoryStream, CodecMode.Decompress);
			return GZStreamer.UncompressString(array, baseStream);
		}
		finally
		{
			memoryStream.Dispose();
		}
	}

	public static byte[] DecompressToBytes(byte[] array)
	{
		MemoryStream memoryStream = new MemoryStream(array);
		try
		{
			Stream baseStream = new CompressionStream(memoryStream, CodecMode.Decompress);
			return GZStreamer.UncompressBuffer(array, baseStream);
		}
		finally
		{
			memoryStream.Dispose();
		}
	}
}
