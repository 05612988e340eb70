/*
 * Presents a compressor or decompressor as a non-seekable System.IO.Stream by forwarding Read,
 * Write and Flush to the tpe instance that the constructor stores in @params. The header, the
 * buffer size and the byte counters are read and written straight on that instance. The setters
 * and the I/O members check the disposed flag first, while the plain getters do not. Length, Seek,
 * SetLength and setting Position throw NotSupportedException. The static helpers wrap a
 * MemoryStream in a new instance, hand it to a tpe routine, and return either the memory stream's
 * bytes or the routine's result.
 */
using System;
using System.IO;

internal sealed partial class CompressionStream3 : System.IO.Stream
{
	internal tpe @params;
	private bool disposed;

	public CompressionStream3(Stream compStream, CompressionMode comprMode, CompressionQuality comprLevel, bool withHeaders)
	{
		// Every instance gets uvz.Zlib; only the stream, the mode, the quality and the header flag
		// come from the caller.
		this.@params = new tpe(compStream, comprMode, comprLevel, uvz.Zlib, withHeaders);
	}

	public aaga GetHeader()
	{
		return @params.fdov;
	}

	public void SetHeader(aaga header)
	{
		if (disposed)
			throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
		@params.fdov = header;
	}

	public System.Int32 GetBufferSize()
	{
		return @params.fdpb;
	}

	public void SetBufferSize(System.Int32 size)
	{
		if (disposed)
			throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
		// Once @params.fdpa is non-null the size can no longer change, so it has to be set before
		// that field is assigned.
		if (@params.fdpa != null)
			throw new jck(StringTable5.Lookup(-845060770));
		// Sizes below 1024 are rejected: 512 throws with both 512 and 1024 formatted into the
		// message, while 1024 itself is accepted.
		if (size < 1024)
			throw new jck(System.String.Format(StringTable5.Lookup(-843816113), size, 1024));
		@params.fdpb = size;
	}

	public System.Int64 GetTotalIn()
	{
		// This is the same counter that Position returns in Reader mode.
		return @params.fdot.furp;
	}

	public System.Int64 GetTotalOut()
	{
		// This is the same counter that Position returns in Writer mode.
		return @params.fdot.furt;
	}

	/// <summary>
	/// <see cref="System.IO.Stream.CanRead"></see>
	/// </summary>
	public override System.Boolean CanRead
	{
		get
		{
			if (disposed)
			{
				throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
			}
			return this.@params.fdpd.CanRead;
		}
	}

	/// <summary>
	/// <see cref="System.IO.Stream.CanSeek"></see>
	/// </summary>
	public override System.Boolean CanSeek
	{
		get { return false; }
	}

	/// <summary>
	/// <see cref="System.IO.Stream.CanWrite"></see>
	/// </summary>
	public override System.Boolean CanWrite
	{
		get
		{
			if (disposed)
			{
				throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
			}
			return this.@params.fdpd.CanWrite;
		}
	}

	/// <summary>
	/// <see cref="System.IO.Stream.Flush"></see>
	/// </summary>
	public override void Flush()
	{
		if (disposed)
		{
			throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
		}
		@params.Flush();
	}

	/// <summary>
	/// <see cref="System.IO.Stream.Length"></see>
	/// </summary>
	public override System.Int64 Length
	{
		get { throw new System.NotSupportedException(); }
	}

	/// <summary>
	/// <see cref="System.IO.Stream.Position"></see>
	/// </summary>
	public override System.Int64 Position
	{
		get
		{
			// Position reports the counter for the current direction, not an offset: furt when
			// fdou is Writer, furp when it is Reader, and 0 for any other value.
			if (@params.fdou == tpe.tpf.Writer)
				return @params.fdot.furt;
			if (@params.fdou == tpe.tpf.Reader)
				return @params.fdot.furp;
			return 0;
		}
		set { throw new System.NotSupportedException(); }
	}

	/// <summary>
	/// <see cref="System.IO.Stream.Read"></see>
	/// </summary>
	public override System.Int32 Read(System.Byte[] buffer, System.Int32 offset, System.Int32 count)
	{
		if (disposed)
		{
			throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
		}
		return @params.Read(buffer, offset, count);
	}

	/// <summary>
	/// <see cref="System.IO.Stream.Seek"></see>
	/// </summary>
	public override System.Int64 Seek(System.Int64 offset, System.IO.SeekOrigin origin)
	{
		throw new System.NotSupportedException();
	}

	/// <summary>
	/// <see cref="System.IO.Stream.SetLength"></see>
	/// </summary>
	public override void SetLength(System.Int64 value)
	{
		throw new System.NotSupportedException();
	}

	/// <summary>
	/// <see cref="System.IO.Stream.Write"></see>
	/// </summary>
	public override void Write(System.Byte[] buffer, System.Int32 offset, System.Int32 count)
	{
		if (disposed)
		{
			throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
		}
		@params.Write(buffer, offset, count);
	}

	/// <summary>
	/// Compresses the data.
	/// </summary>
	/// <param name="source">The source.</param>
	/// <returns></returns>
	public static byte[] CompressString(string source)
	{
		using (var memoryStream = new MemoryStream())
		{
			var deflateStream = new CompressionStream3(memoryStream, CompressionMode.Compress, CompressionQuality.BestCompression);

			// The text and the new stream go to tpe.fdpt, and the result is whatever has reached
			// memoryStream when that call returns. MemoryStream.ToArray copies the bytes and still
			// works after the memory stream has been closed.
			tpe.fdpt(source, deflateStream);
			return memoryStream.ToArray();
		}
	}

	/// <summary>
	/// Compresses the data.
	/// </summary>
	/// <param name="source">The source.</param>
	/// <returns></returns>
	public static byte[] CompressBytes(byte[] source)
	{
		using (var memoryStream = new MemoryStream())
		{
			var deflateStream = new CompressionStream3(memoryStream, CompressionMode.Compress, CompressionQuality.BestCompression);
			// This follows the same flow as CompressString, but hands a byte array to tpe.fdpu.
			tpe.fdpu(source, deflateStream);
			return memoryStream.ToArray();
		}
	}

	/// <summary>
	/// Decompresses the string.
	/// </summary>
	/// <param name="source">The source.</param>
	/// <returns></returns>
	public static string DecompressToString(byte[] source)
	{
		string stringBuilder;
		using (MemoryStream memoryStream = new MemoryStream(source))
		{
			var deflateStream = new CompressionStream3(memoryStream, CompressionMode.Decompress);
			// source feeds both memoryStream and the fdpv call. The string is captured inside the
			// using block and returned after memoryStream is disposed.
			var str = tpe.fdpv(source, deflateStream);
			stringBuilder = str;
		}

		return stringBuilder;
	}

	/// <summary>
	/// Decompresses the data.
	/// </summary>
	/// <param name="source">The source.</param>
	/// <returns></returns>
	public static byte[] DecompressBytes(byte[] source)
	{
		byte[] buffer;
		using (MemoryStream memoryStream = new MemoryStream(source))
		{
			var deflateStream = new CompressionStream3(memoryStream, CompressionMode.Decompress);
			buffer = tpe.fdpw(source, deflateStream);
		}

		return buffer;
	}
}
