/*
 * Wraps a GzipStream codec as a forward-only Stream that writes and reads the gzip format. On the
 * first Write of a compressing stream, it builds the gzip header itself from the file name,
 * comment and modified time and writes it straight to the underlying stream. After that, data goes
 * to the codec. On the first Read, it copies the file name and comment from the codec. Flush mode
 * and buffer size pass through to the codec, and the setters throw ObjectDisposedException once
 * the wrapper is marked disposed. Static helpers compress or decompress whole strings and byte
 * arrays through in-memory streams.
 */
using System;
using System.IO;
using System.Text;

internal sealed partial class GzipStreamWrapper : Stream
{
	/// <summary>
	/// Goes into the header as seconds since UnixEpoch; if it is still null when the header is
	/// emitted, it is set to the current local time.
	/// </summary>
	public DateTime? ModifiedTime;
	internal GzipStream Codec;
	private bool m_disposed;
	private bool m_firstReadDone;
	private string m_comment;
	private string m_fileName;
	private int m_crcResult;
	/// <summary>
	/// Size of the header EmitHeader wrote; while writing, Position adds it so the position counts
	/// header bytes as well as compressed output.
	/// </summary>
	private int m_headerByteCount;

	public GzipStreamWrapper(Stream stream, CodecMode mode, ByteSource level, bool leaveOpen)
	{
		Codec = new GzipStream(stream, mode, level, BufferSize.GZIP, leaveOpen);
	}

	internal static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// ISO-8859-1 encodes one byte per character, so header string lengths in bytes match their
	/// character counts.
	/// </summary>
	internal static readonly System.Text.Encoding HeaderEncoding = System.Text.Encoding.GetEncoding("iso-8859-1");

	public string GetComment()
	{
		return m_comment;
	}

	public void SetComment(string value)
	{
		if (m_disposed) throw new ObjectDisposedException("GZipStream");
		m_comment = value;
	}

	/// <summary>
	/// The FileName for this GZIP stream.
	/// </summary>
	public string GetFileName()
	{
		return m_fileName;
	}

	/// <summary>
	/// Normalizes the name: forward slashes become backslashes, and a name ending in a backslash
	/// throws (e.g. "dir/" becomes "dir\" and is rejected). Any name still holding a backslash goes
	/// through Path.GetFileName to drop the leading path. Null is stored as is and leaves the name
	/// out of the header.
	/// </summary>
	public void SetFileName(string value)
	{
		if (m_disposed) throw new ObjectDisposedException("GZipStream");
		m_fileName = value;
		if (m_fileName == null) return;
		if (m_fileName.IndexOf("/") != -1)
		{
			m_fileName = m_fileName.Replace("/", "\\");
		}
		if (m_fileName.EndsWith("\\"))
			throw new Exception("Illegal filename");
		if (m_fileName.IndexOf("\\") != -1)
		{
			// trim any leading path
			m_fileName = Path.GetFileName(m_fileName);
		}
	}

	public int GetHeaderFlags()
	{
		return m_crcResult;
	}

	public FlushMode GetSettings()
	{
		return Codec.flushMode;
	}

	public void SetSettings(FlushMode value)
	{
		if (m_disposed) throw new ObjectDisposedException("GZipStream");
		Codec.flushMode = value;
	}

	public int GetBufferSize()
	{
		return Codec.bufferSize;
	}

	/// <summary>
	/// Allowed only before the codec has allocated its output buffer, and the size must be at least
	/// 1024 bytes.
	/// </summary>
	public void SetBufferSize(int value)
	{
		if (m_disposed) throw new ObjectDisposedException("GZipStream");
		if (Codec.outputBuffer != null)
			throw new ZlibException("The working buffer is already set.");
		if (value < 1024)
			throw new ZlibException(string.Format("The working buffer is invalid.", value, 1024));
		Codec.bufferSize = value;
	}

	public long GetTotalOutput()
	{
		return Codec.inflater.TotalBytesOut;
	}

	public long GetTotalInput()
	{
		return Codec.inflater.TotalBytesIn;
	}

	public override bool CanRead
	{
		get
		{
			if (m_disposed) throw new ObjectDisposedException("GZipStream");
			return Codec.baseStream.CanRead;
		}
	}

	public override bool CanSeek
	{
		get { return false; }
	}

	public override bool CanWrite
	{
		get
		{
			if (m_disposed) throw new ObjectDisposedException("GZipStream");
			return Codec.baseStream.CanWrite;
		}
	}

	public override void Flush()
	{
		if (m_disposed) throw new ObjectDisposedException("GZipStream");
		Codec.Flush();
	}

	public override long Length
	{
		get { throw new NotSupportedException(); }
	}

	/// <summary>
	/// While writing, this counts output bytes plus the emitted header; while reading, it counts
	/// input bytes plus the header length the codec recorded; in any other state it is 0.
	/// </summary>
	public override long Position
	{
		get
		{
			if (this.Codec.state == GzipStream.StreamState.Writer)
				return this.Codec.inflater.TotalBytesOut + m_headerByteCount;
			if (this.Codec.state == GzipStream.StreamState.Reader)
				return this.Codec.inflater.TotalBytesIn + this.Codec.headerLength;
			return 0;
		}
		set { throw new NotSupportedException(); }
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		if (m_disposed) throw new ObjectDisposedException("GZipStream");
		int n = Codec.Read(buffer, offset, count);
		// On the first Read, the codec's file name and comment are copied in after its read
		// returns, and the setters apply the same path trimming to them.
		if (m_firstReadDone == false)
		{
			m_firstReadDone = true;
			SetFileName(Codec.fileName);
			SetComment(Codec.comment);
		}
		return n;
	}

	public override long Seek(long offset, System.IO.SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		if (m_disposed) throw new ObjectDisposedException("GZipStream");
		// The first Write on a fresh stream decides the mode: a compressing codec gets the header
		// written first, and any other codec makes the call throw InvalidOperationException.
		if (Codec.state == GzipStream.StreamState.Undefined)
		{
			if (Codec.IsDeflating())
			{
				m_headerByteCount = EmitHeader();
			}
			else
			{
				throw new InvalidOperationException();
			}
		}
		Codec.Write(buffer, offset, count);
	}

	/// <summary>
	/// Builds the RFC 1952 gzip header: magic bytes 1F 8B, method 8 (deflate), a flags byte, a
	/// 4-byte modification time, extra flags 0 and OS byte FF, then the zero-terminated file name
	/// and comment. The length is 10 plus each present string's bytes plus one; e.g. file name
	/// "a.txt" with no comment gives 16 bytes.
	/// </summary>
	private int EmitHeader()
	{
		byte[] commentBytes = GetComment() == null ? null : HeaderEncoding.GetBytes(GetComment());
		byte[] fileNameBytes = GetFileName() == null ? null : HeaderEncoding.GetBytes(GetFileName());
		int commentLength = GetComment() == null ? 0 : commentBytes.Length + 1;
		int fileNameLength = GetFileName() == null ? 0 : fileNameBytes.Length + 1;
		byte[] header = new byte[10 + commentLength + fileNameLength];
		int i = 0;
		header[i++] = 0x1F;
		header[i++] = 0x8B;
		header[i++] = 8;
		byte flags = 0;
		if (GetComment() != null)
		{
			// Bit 0x10 marks a comment and 0x08 a file name; each is applied once to a zero byte,
			// so XOR acts as OR here.
			flags ^= 0x10;
		}
		if (GetFileName() != null)
		{
			flags ^= 0x08;
		}
		header[i++] = flags;
		if (!ModifiedTime.HasValue)
		{
			ModifiedTime = DateTime.Now;
		}
		// The int cast drops fractional seconds, and BitConverter emits the four bytes in the
		// machine's byte order.
		int seconds = (int)(ModifiedTime.Value - UnixEpoch).TotalSeconds;
		Array.Copy(BitConverter.GetBytes(seconds), 0, header, i, 4);
		i += 4;
		header[i++] = 0;
		header[i++] = 0xFF;
		if (fileNameLength != 0)
		{
			Array.Copy(fileNameBytes, 0, header, i, fileNameLength - 1);
			i += fileNameLength - 1;
			header[i++] = 0;
		}
		if (commentLength != 0)
		{
			Array.Copy(commentBytes, 0, header, i, commentLength - 1);
			i += commentLength - 1;
			header[i++] = 0;
		}
		// Goes directly to the base stream, ahead of anything the codec writes.
		Codec.baseStream.Write(header, 0, header.Length);
		return header.Length;
	}

	public static byte[] CompressString(string s)
	{
		// All gzip output collects in the MemoryStream and is returned as a new array.
		using (MemoryStream ms = new MemoryStream())
		{
			Stream compressor = new GzipStreamWrapper(ms, CodecMode.Compress, ByteSource.BestCompression);
			GzipStream.WriteAllText(s, compressor);
			return ms.ToArray();
		}
	}

	public static byte[] CompressBytes(byte[] b)
	{
		using (MemoryStream ms = new MemoryStream())
		{
			Stream compressor = new GzipStreamWrapper(ms, CodecMode.Compress, ByteSource.BestCompression);
			GzipStream.WriteAllBytes(b, compressor);
			return ms.ToArray();
		}
	}

	public static string DecompressToString(byte[] compressed)
	{
		using (MemoryStream ms = new MemoryStream(compressed))
		{
			Stream decompressor = new GzipStreamWrapper(ms, CodecMode.Decompress);
			return GzipStream.ReadAllText(compressed, decompressor);
		}
	}

	public static byte[] DecompressBytes(byte[] compressed)
	{
		using (MemoryStream ms = new MemoryStream(compressed))
		{
			Stream decompressor = new GzipStreamWrapper(ms, CodecMode.Decompress);
			return GzipStream.ReadAllBytes(compressed, decompressor);
		}
	}

}
