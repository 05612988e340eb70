/*
 * Gzip stream over GzipCore. On the first Write, it puts the gzip header straight onto the base
 * stream and then sends data through the core to be compressed. On reads, it hands off to the core
 * and, after the first read, copies the file name and comment the core parsed. Close and Dispose
 * close the core and keep its CRC. Seeking and Length are not supported. The static helpers pass
 * this type to GzipCore's buffer and string methods.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

internal sealed class GzipOutputStream : Stream, IDisposable
{
	/// <summary>
	/// Size of the emitted header, added to Position in writer mode.
	/// </summary>
	private int headerByteCount;
	internal GzipCore deflateStream;
	/// <summary>
	/// DateTime.MinValue means unset, and EmitHeader then uses the current time.
	/// </summary>
	public DateTime modificationTime = DateTime.MinValue;
	private bool disposed;
	private bool firstReadDone;
	private string fileName;
	private string comment;
	/// <summary>
	/// Filled from the core only when the stream is disposed; until then GetChecksum returns zero.
	/// </summary>
	private int crc32;

	public GzipOutputStream(Stream stream, CompressionMode4 mode) : this(stream, mode, CompressionLevel.Default, false)
	{
	}

	public GzipOutputStream(Stream stream, CompressionMode4 mode, CompressionLevel level) : this(stream, mode, level, false)
	{
	}

	public GzipOutputStream(Stream stream, CompressionMode4 mode, bool leaveOpen) : this(stream, mode, CompressionLevel.Default, leaveOpen)
	{
	}

	public GzipOutputStream(Stream stream, CompressionMode4 mode, CompressionLevel level, bool leaveOpen)
	{
		deflateStream = new GzipCore(stream, mode, level, ByteCount.Rfc1952, leaveOpen);
	}

	internal static DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, CultureInfo.InvariantCulture.Calendar);
	/// <summary>
	/// Encoding used to turn the header's file name and comment into bytes.
	/// </summary>
	internal static Encoding headerEncoding = Encoding.GetEncoding(StringTable.GetString2(-231376453));

	public string GetComment()
	{
		return comment;
	}

	public void SetComment(string value)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringTable.GetString2(-231376508));
		}
		comment = value;
	}

	public string GetFileName()
	{
		return fileName;
	}

	/// <summary>
	/// A null name is stored as is and means no name field in the header. Otherwise, if the name
	/// contains the first table string, forward slashes become backslashes. A name ending in the
	/// second table string is rejected, and one that contains it is cut down by Path.GetFileName.
	/// </summary>
	public void SetFileName(string value)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringTable.GetString2(-231376508));
		}
		fileName = value;
		if (fileName == null)
		{
			return;
		}
		if (fileName.IndexOf(StringTable.GetString2(-231419428)) != -1)
		{
			fileName = fileName.Replace('/', '\\');
		}
		if (fileName.EndsWith(StringTable.GetString2(-231469155)))
		{
			throw new InvalidOperationException(StringTable.GetString2(-231376491));
		}
		if (fileName.IndexOf(StringTable.GetString2(-231469155)) != -1)
		{
			fileName = Path.GetFileName(fileName);
		}
	}

	public int GetChecksum()
	{
		return crc32;
	}

	public CompressionOptions GetCompressionOptions()
	{
		return deflateStream.CompressionOptions;
	}

	public void SetCompressionOptions(CompressionOptions options)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringTable.GetString2(-231376508));
		}
		deflateStream.CompressionOptions = options;
	}

	public int GetBufferSize()
	{
		return deflateStream.BufferSize;
	}

	/// <summary>
	/// The buffer size can change only before the core allocates its working buffer, and it must be
	/// at least 128.
	/// </summary>
	public void SetBufferSize(int bufferSize)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringTable.GetString2(-231376508));
		}
		if (deflateStream.WorkingBuffer != null)
		{
			throw new ReaderException(StringTable.GetString2(-231386555));
		}
		if (bufferSize < 128)
		{
			throw new ReaderException(string.Format(StringTable.GetString2(-231308505), bufferSize));
		}
		deflateStream.BufferSize = bufferSize;
	}

	public long GetInputLength()
	{
		return deflateStream.Codec.TotalBytesIn;
	}

	public long GetOutputLength()
	{
		return deflateStream.Codec.TotalBytesOut;
	}

	public override void Close()
	{
		DisposeCore(true);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Runs once, guarded by the disposed flag. The core is closed before its CRC is read, so the
	/// CRC covers everything written. With flag false, the stream is only marked disposed.
	/// </summary>
	protected void DisposeCore(bool flag)
	{
		if (!disposed)
		{
			if (flag)
			{
				if (deflateStream != null)
				{
					deflateStream.Close();
					crc32 = deflateStream.GetCrc32();
				}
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
				throw new ObjectDisposedException(StringTable.GetString2(-231376508));
			}
			return deflateStream.BaseStream.CanRead;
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
				throw new ObjectDisposedException(StringTable.GetString2(-231376508));
			}
			return deflateStream.BaseStream.CanWrite;
		}
	}

	public override void Flush()
	{
		if (disposed)
		{
			throw new ObjectDisposedException(StringTable.GetString2(-231376508));
		}
		deflateStream.Flush();
	}

	public override long Length
	{
		get
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// In writer mode, this is the compressed bytes out plus the header written here. In reader
	/// mode, it is the bytes consumed plus the header size the core counted. Otherwise it is zero.
	/// </summary>
	public override long Position
	{
		get
		{
			if (deflateStream.Mode == GzipCore.PositionMode.Writer)
			{
				return deflateStream.Codec.TotalBytesOut + headerByteCount;
			}
			if (deflateStream.Mode == GzipCore.PositionMode.Reader)
			{
				return deflateStream.Codec.TotalBytesIn + deflateStream.GzipHeaderByteCount;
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
			throw new ObjectDisposedException(StringTable.GetString2(-231376508));
		}
		int num = deflateStream.Read(buffer, offset, count);
		// The header fields are copied through the setters, so the file name gets the same
		// normalization and may throw.
		if (!firstReadDone)
		{
			firstReadDone = true;
			SetFileName(deflateStream.GzipFileName);
			SetComment(deflateStream.GzipComment);
		}
		return num;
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
			throw new ObjectDisposedException(StringTable.GetString2(-231376508));
		}
		// The first Write while the mode is undetermined switches the core to writing and emits
		// the header before any compressed data; if the switch fails, the write throws.
		if (deflateStream.Mode == GzipCore.PositionMode.Undetermined)
		{
			if (deflateStream.TryEnterWriteMode())
			{
				headerByteCount = EmitHeader();
			}
			else
			{
				throw new InvalidOperationException();
			}
		}
		deflateStream.Write(buffer, offset, count);
	}

	/// <summary>
	/// Builds a gzip header (RFC 1952): ID bytes 31 and 139, method 8, flags, a 4-byte time, an
	/// extra-flags byte, an OS byte, then the zero-terminated name and comment. For example, a name
	/// that encodes to 5 bytes and no comment gives 10 + 6 = 16 bytes.
	/// </summary>
	private int EmitHeader()
	{
		int position;
		byte[] block;
		byte flags;
		byte[] commentBytes;
		byte[] fileNameBytes;
		int commentLength;
		int fileNameLength;
		int blockLength;
		commentBytes = GetComment() == null ? null : headerEncoding.GetBytes(GetComment());
		fileNameBytes = GetFileName() == null ? null : headerEncoding.GetBytes(GetFileName());
		commentLength = GetComment() == null ? 0 : commentBytes.Length + 1;
		fileNameLength = GetFileName() == null ? 0 : fileNameBytes.Length + 1;
		blockLength = 10 + commentLength + fileNameLength;
		block = new byte[blockLength];
		position = 0;
		block[position++] = 31;
		block[position++] = 139;
		block[position++] = 8;
		flags = 0;
		if (GetComment() != null)
		{
			// Flags starts at zero, so XOR sets the bit: 16 marks a comment and 8 marks a file
			// name.
			flags ^= 16;
		}
		if (GetFileName() != null)
		{
			flags ^= 8;
		}
		block[position++] = flags;
		if (modificationTime == DateTime.MinValue)
		{
			modificationTime = DateTime.Now;
		}
		// Whole seconds since the Unix epoch, truncated to int and copied as the four bytes from
		// BitConverter.
		int seconds = (int)(modificationTime - UnixEpoch).TotalSeconds;
		Array.Copy(BitConverter.GetBytes(seconds), 0, block, position, 4);
		position += 4;
		// Extra flags 0 and operating system 255, followed by the name and then the comment, each
		// ending in a zero byte.
		block[position++] = 0;
		block[position++] = 255;
		if (fileNameLength != 0)
		{
			Array.Copy(fileNameBytes, 0, block, position, fileNameLength - 1);
			position += fileNameLength - 1;
			block[position++] = 0;
		}
		if (commentLength != 0)
		{
			Array.Copy(commentBytes, 0, block, position, commentLength - 1);
			position += commentLength - 1;
			block[position++] = 0;
		}
		// Written straight to the base stream, so the header is not compressed.
		deflateStream.BaseStream.Write(block, 0, block.Length);
		return block.Length;
	}

	public static byte[] CompressString(string text)
	{
		return GzipCore.CompressString(text, typeof(GzipOutputStream));
	}

	public static byte[] CompressBytes(byte[] buffer)
	{
		return GzipCore.CompressBuffer(buffer, typeof(GzipOutputStream));
	}

	public static string DecompressToString(byte[] buffer)
	{
		return GzipCore.UncompressString(buffer, typeof(GzipOutputStream));
	}

	public static byte[] DecompressBytes(byte[] buffer)
	{
		return GzipCore.UncompressBuffer(buffer, typeof(GzipOutputStream));
	}

	void IDisposable.Dispose()
	{
		DisposeCore(true);
		System.GC.SuppressFinalize(this);
	}
}
