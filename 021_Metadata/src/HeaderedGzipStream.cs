/*
 * Wraps a CompressionStream set to GZip format and adds the GZip header on the write side: the
 * first Write sends a header built from the file name, comment and modification time straight to
 * the inner stream, and all data after it goes through the engine. On the read side the engine
 * parses the header, and after the first Read this object copies the engine's file name and
 * comment. Seeking, Length and setting Position are unsupported, and setters refuse to run after
 * disposal. Static helpers compress or decompress whole strings and byte arrays in memory.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// A stream that reads and writes data in the GZip format, including the GZip header.
/// </summary>
internal sealed partial class HeaderedGzipStream : Stream
{
    /// <summary>
    /// Written into the header as seconds since UnixEpoch; if it is still null when the header is
    /// emitted, it is set to DateTime.Now.
    /// </summary>
    public DateTime? ModifiedDate;
    /// <summary>
    /// Size of the emitted header, added to Position during writing so that header bytes are
    /// counted.
    /// </summary>
    private int headerByteCount;
    internal CompressionStream Engine;
    private bool disposed;
    /// <summary>
    /// Set after the first Read so the header fields are copied from the engine only once.
    /// </summary>
    private bool firstReadDone;
    private string fileName;
    private string comment;
    private int level;

    public HeaderedGzipStream(Stream stream, CompressionMode2 mode, ChunkTransform compressionLevel, bool leaveOpen)
    {
        Engine = new CompressionStream(stream, mode, compressionLevel, CompressionFormat2.GZip, leaveOpen);
    }

    internal static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    internal static readonly Encoding HeaderEncoding = Encoding.GetEncoding(StringTable.GetTagName(-510165480));

    public string GetComment()
    {
        return comment;
    }

    public void SetComment(string value)
    {
        if (disposed)
            throw new ObjectDisposedException(StringTable.GetTagName(-510165521));
        comment = value;
    }

    public string GetFileName()
    {
        return fileName;
    }

    /// <summary>
    /// Null is stored as is and leaves the name out of the header. Otherwise the name is
    /// normalized: slashes become backslashes if it contains the first looked-up marker, a name
    /// ending in the second marker throws, and a name containing that marker elsewhere is cut to
    /// its last component.
    /// </summary>
    public void SetFileName(string value)
    {
        if (disposed)
            throw new ObjectDisposedException(StringTable.GetTagName(-510165521));
        fileName = value;
        if (fileName == null)
            return;
        if (fileName.IndexOf(StringTable.GetTagName(-510298116)) != -1)
            fileName = fileName.Replace('/', '\\');
        if (fileName.EndsWith(StringTable.GetTagName(-510160067)))
            throw new Exception(StringTable.GetTagName(-510165506));
        if (fileName.IndexOf(StringTable.GetTagName(-510160067)) != -1)
            fileName = Path.GetFileName(fileName);
    }

    public int GetLevel()
    {
        return level;
    }

    public FlushMode GetFlushMode()
    {
        return Engine.FlushMode;
    }

    public void SetOptions(FlushMode value)
    {
        if (disposed)
            throw new ObjectDisposedException(StringTable.GetTagName(-510165521));
        Engine.FlushMode = value;
    }

    public int GetBufferSize()
    {
        return Engine.BufferSize;
    }

    /// <summary>
    /// Allowed only before the engine has allocated its buffer, and the size must be at least 1024:
    /// 512 throws, 1024 is accepted.
    /// </summary>
    public void SetBufferSize(int value)
    {
        if (disposed)
            throw new ObjectDisposedException(StringTable.GetTagName(-510165521));
        if (Engine.Buffer != null)
            throw new CompressionException(StringTable.GetTagName(-510165394));
        if (value < 1024)
            throw new CompressionException(string.Format(StringTable.GetTagName(-510165419), value, 1024));
        Engine.BufferSize = value;
    }

    public long GetDataStart()
    {
        return Engine.ZStream.TotalBytesIn;
    }

    public long GetDataEnd()
    {
        return Engine.ZStream.TotalBytesOut;
    }

    public override bool CanRead
    {
        get
        {
            if (disposed)
                throw new ObjectDisposedException(StringTable.GetTagName(-510165521));
            return Engine.InnerStream.CanRead;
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
            if (disposed)
                throw new ObjectDisposedException(StringTable.GetTagName(-510165521));
            return Engine.InnerStream.CanWrite;
        }
    }

    public override void Flush()
    {
        if (disposed)
            throw new ObjectDisposedException(StringTable.GetTagName(-510165521));
        Engine.Flush();
    }

    public override long Length
    {
        get { throw new NotSupportedException(); }
    }

    /// <summary>
    /// When writing, Position is compressed output plus header bytes, so a 10-byte header and 500
    /// compressed bytes give 510. When reading, it is input consumed plus the header length the
    /// engine parsed. In the Undefined state it is 0.
    /// </summary>
    public override long Position
    {
        get
        {
            if (Engine.State == EngineMode.Writer)
                return Engine.ZStream.TotalBytesOut + headerByteCount;
            if (Engine.State == EngineMode.Reader)
                return Engine.ZStream.TotalBytesIn + Engine.HeaderLength;
            return 0L;
        }
        set { throw new NotSupportedException(); }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (disposed)
            throw new ObjectDisposedException(StringTable.GetTagName(-510165521));
        int read = Engine.Read(buffer, offset, count);
        // The name and comment pass through SetFileName and SetComment, so the normalization
        // applies to them and a rejected name makes this Read throw.
        if (!firstReadDone)
        {
            firstReadDone = true;
            SetFileName(Engine.FileName);
            SetComment(Engine.Comment);
        }
        return read;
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
            throw new ObjectDisposedException(StringTable.GetTagName(-510165521));
        // The first Write fixes the mode: an engine set to compress gets the header before any
        // data, and any other engine throws InvalidOperationException.
        if (Engine.State == EngineMode.Undefined)
        {
            if (Engine.WantCompress())
                headerByteCount = EmitHeader();
            else
                throw new InvalidOperationException();
        }
        Engine.Write(buffer, offset, count);
    }

    /// <summary>
    /// Builds the RFC 1952 header: magic bytes 31 and 139, method 8 (deflate), flags, a 4-byte
    /// time, extra flags 0, OS 255, then the file name and the comment, each ending in a zero byte.
    /// Example: name "a.txt" and no comment give 10 + 6 = 16 bytes with flags 8.
    /// </summary>
    private int EmitHeader()
    {
        byte[] commentBytes = GetComment() == null ? null : HeaderEncoding.GetBytes(GetComment());
        byte[] fileNameBytes = GetFileName() == null ? null : HeaderEncoding.GetBytes(GetFileName());
        int commentLength = GetComment() == null ? 0 : commentBytes.Length + 1;
        int fileNameLength = GetFileName() == null ? 0 : fileNameBytes.Length + 1;
        byte[] header = new byte[10 + commentLength + fileNameLength];
        int index = 0;
        header[index++] = 31;
        header[index++] = 139;
        header[index++] = 8;
        byte flags = 0;
        // Bit 16 marks a comment and bit 8 marks a name; flags starts at 0, so each XOR simply
        // sets its bit.
        if (GetComment() != null)
            flags ^= 16;
        if (GetFileName() != null)
            flags ^= 8;
        header[index++] = flags;
        if (!ModifiedDate.HasValue)
            ModifiedDate = DateTime.Now;
        // The time is truncated to whole seconds in an int, and BitConverter writes it in the
        // machine's byte order.
        Array.Copy(BitConverter.GetBytes((int)(ModifiedDate.Value - UnixEpoch).TotalSeconds), 0, header, index, 4);
        index += 4;
        header[index++] = 0;
        header[index++] = 255;
        if (fileNameLength != 0)
        {
            Array.Copy(fileNameBytes, 0, header, index, fileNameLength - 1);
            index += fileNameLength - 1;
            header[index++] = 0;
        }
        if (commentLength != 0)
        {
            Array.Copy(commentBytes, 0, header, index, commentLength - 1);
            index += commentLength - 1;
            header[index++] = 0;
        }
        // The header skips the engine and goes straight to the inner stream, so it is not
        // compressed.
        Engine.InnerStream.Write(header, 0, header.Length);
        return header.Length;
    }

    /// <summary>
    /// Compresses at BestCompression into memory and returns the full GZip output, header included.
    /// </summary>
    public static byte[] CompressText(string text)
    {
        using (MemoryStream output = new MemoryStream())
        {
            Stream compressor = new HeaderedGzipStream(output, CompressionMode2.Compress, ChunkTransform.BestCompression);
            CompressionStream.Compress(text, compressor);
            return output.ToArray();
        }
    }

    public static byte[] CompressBytes(byte[] data)
    {
        using (MemoryStream output = new MemoryStream())
        {
            Stream compressor = new HeaderedGzipStream(output, CompressionMode2.Compress, ChunkTransform.BestCompression);
            CompressionStream.Compress(data, compressor);
            return output.ToArray();
        }
    }

    public static string DecompressText(byte[] compressed)
    {
        using (MemoryStream input = new MemoryStream(compressed))
        {
            Stream decompressor = new HeaderedGzipStream(input, CompressionMode2.Decompress);
            // The input array is passed to DecompressString together with the stream built over
            // that same array.
            return CompressionStream.DecompressString(compressed, decompressor);
        }
    }

    public static byte[] DecompressBytes(byte[] compressed)
    {
        using (MemoryStream input = new MemoryStream(compressed))
        {
            Stream decompressor = new HeaderedGzipStream(input, CompressionMode2.Decompress);
            return CompressionStream.DecompressBuffer(compressed, decompressor);
        }
    }
}
