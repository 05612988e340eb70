/// <summary>
/// Gzip stream over another stream: a CompressionStream2 engine set to the GZip wrapper does the
/// compressing or decompressing, while this class writes the gzip header itself on compression and
/// picks up the stored name and comment on decompression. The first Write emits a header built from
/// the current file name, comment and modification time, so those must be set before writing. After
/// the first Read, the engine's name and comment are copied back through the setters. Dispose
/// closes the engine and keeps its final code, and the static helpers run a whole array or string
/// through a temporary instance over a MemoryStream.
/// </summary>
internal sealed class GZipOutputStream : System.IO.Stream
{
    internal static readonly System.DateTime UnixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

    public System.Nullable<System.DateTime> ModificationTime;

    /// <summary>
    /// Encoding used for the name and comment header fields; its name comes from the string table.
    /// </summary>
    internal static readonly System.Text.Encoding HeaderEncoding = System.Text.Encoding.GetEncoding(StringTable2.fmp(1901475678));

    /// <summary>
    /// Number of bytes written by WriteHeader; while writing, Position adds it to the engine's
    /// count.
    /// </summary>
    private int headerLength;

    internal CompressionStream2 Engine;

    private bool disposed;

    private bool headerRead;

    private string fileName;

    private string comment;

    private int finalCode;

    public GZipOutputStream(System.IO.Stream stream, Codec mode)
        : this(stream, mode, ByteSource.Default, leaveOpen: false)
    {
    }

    public GZipOutputStream(System.IO.Stream stream, Codec mode, ByteSource level)
        : this(stream, mode, level, leaveOpen: false)
    {
    }

    public GZipOutputStream(System.IO.Stream stream, Codec mode, bool leaveOpen)
        : this(stream, mode, ByteSource.Default, leaveOpen)
    {
    }

    public GZipOutputStream(System.IO.Stream stream, Codec mode, ByteSource level, bool leaveOpen)
    {
        Engine = new CompressionStream2(stream, mode, level, WrapperFormat.GZip, leaveOpen);
    }

    public string GetComment()
    {
        return comment;
    }

    public void SetComment(string value)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringTable2.fmp(1901446736));
        }
        comment = value;
    }

    public string GetFileName()
    {
        return fileName;
    }

    public void SetFileName(string value)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringTable2.fmp(1901446736));
        }
        fileName = value;
        if (fileName == null)
        {
            return;
        }
        // If the name contains one table string, forward slashes become backslashes before the
        // next checks run.
        if (fileName.IndexOf(StringTable2.fmp(1901544241)) != -1)
        {
            fileName = fileName.Replace('/', '\\');
        }
        // A name ending in the second table string is rejected, and a name that only contains it
        // is cut down to the part System.IO.Path.GetFileName returns.
        if (fileName.EndsWith(StringTable2.fmp(1901521995)))
        {
            throw new ProcessingException(ErrorCode.InvalidArgument, StringTable2.fmp(1901446723));
        }
        if (fileName.IndexOf(StringTable2.fmp(1901521995)) != -1)
        {
            fileName = System.IO.Path.GetFileName(fileName);
        }
    }

    public int GetFinalCode()
    {
        return finalCode;
    }

    public FlushMode GetRuntimeOptions()
    {
        return Engine.flushMode;
    }

    public void SetRuntimeOptions(FlushMode mode)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringTable2.fmp(1901446736));
        }
        Engine.flushMode = mode;
    }

    public int GetBufferSize()
    {
        return Engine.bufferSize;
    }

    public void SetBufferSize(int size)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringTable2.fmp(1901446736));
        }
        // The size can only change before the engine has allocated its output buffer, and it must
        // be at least 1024 bytes.
        if (Engine.outputBuffer != null)
        {
            throw new ReportFormatException(StringTable2.fmp(1901451718));
        }
        if (size < 1024)
        {
            throw new ReportFormatException(string.Format(StringTable2.fmp(1901451665), size, 1024));
        }
        Engine.bufferSize = size;
    }

    public long GetCompressedSize()
    {
        return Engine.zStream.hfz;
    }

    public long GetUncompressedSize()
    {
        return Engine.zStream.hgd;
    }

    protected override void Dispose(bool disposing)
    {
        try
        {
            // A second Dispose does nothing apart from the base call in the finally block.
            if (disposed)
            {
                return;
            }
            if (disposing && Engine != null)
            {
                // The engine is closed before eqn is read, and the result is kept so GetFinalCode
                // can return it after disposal.
                Engine.Close();
                finalCode = Engine.eqn();
            }
            disposed = true;
        }
        finally
        {
            base.Dispose(disposing);
        }
    }

    public override bool CanRead
    {
        get
        {
            if (disposed)
            {
                throw new System.ObjectDisposedException(StringTable2.fmp(1901446736));
            }
            return Engine.innerStream.CanRead;
        }
    }

    public override bool CanSeek => false;

    public override bool CanWrite
    {
        get
        {
            if (disposed)
            {
                throw new System.ObjectDisposedException(StringTable2.fmp(1901446736));
            }
            return Engine.innerStream.CanWrite;
        }
    }

    public override void Flush()
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringTable2.fmp(1901446736));
        }
        Engine.Flush();
    }

    public override long Length => throw new System.NotSupportedException();

    public override long Position
    {
        get
        {
            // While writing, the position is the engine's hgd count plus this class's header;
            // while reading, it is hfz plus the engine's own header length; before either, it is
            // 0.
            if (Engine.state == CompressionStream2.StreamState.Writer)
            {
                return Engine.zStream.hgd + headerLength;
            }
            if (Engine.state == CompressionStream2.StreamState.Reader)
            {
                return Engine.zStream.hfz + Engine.headerLength;
            }
            return 0L;
        }
        set
        {
            throw new System.NotSupportedException();
        }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringTable2.fmp(1901446736));
        }
        int result = Engine.Read(buffer, offset, count);
        // Header fields are copied only once, after the first Read has gone through the engine.
        // Going through the setters applies the same name normalisation and can throw for a
        // rejected name.
        if (!headerRead)
        {
            headerRead = true;
            SetFileName(Engine.fileName);
            SetComment(Engine.comment);
        }
        return result;
    }

    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
        throw new System.NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new System.NotSupportedException();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringTable2.fmp(1901446736));
        }
        // Undefined state means nothing has been written yet. nlc must succeed, and then the
        // header goes straight to the inner stream ahead of any compressed data.
        if (Engine.state == CompressionStream2.StreamState.Undefined)
        {
            if (!Engine.nlc())
            {
                throw new System.InvalidOperationException();
            }
            headerLength = WriteHeader();
        }
        Engine.Write(buffer, offset, count);
    }

    private int WriteHeader()
    {
        int position = 0;
        byte[] commentBytes = ((GetComment() == null) ? null : HeaderEncoding.GetBytes(GetComment()));
        byte[] nameBytes = ((GetFileName() == null) ? null : HeaderEncoding.GetBytes(GetFileName()));
        // Each optional field takes its encoded bytes plus a zero terminator. For example, name
        // "a.txt" with no comment gives 10 + 6 = 16 header bytes.
        int commentLength = ((GetComment() != null) ? (commentBytes.Length + 1) : 0);
        int nameLength = ((GetFileName() != null) ? (nameBytes.Length + 1) : 0);
        int headerSize = 10 + commentLength + nameLength;
        byte[] header = new byte[headerSize];
        position = 0;
        // Gzip magic bytes 31 and 139, followed by 8 for the deflate method.
        header[position++] = 31;
        header[position++] = 139;
        header[position++] = 8;
        byte headerFlags = 0;
        if (GetComment() != null)
        {
            // Bit 0x10 marks a comment and 0x08 a file name; XOR on a zero byte works the same as
            // setting the bit.
            headerFlags = (byte)(headerFlags ^ 0x10u);
        }
        if (GetFileName() != null)
        {
            headerFlags = (byte)(headerFlags ^ 8u);
        }
        header[position++] = headerFlags;
        if (!ModificationTime.HasValue)
        {
            ModificationTime = System.DateTime.UtcNow;
        }
        // Unix seconds in little-endian order on little-endian hosts. If unset, the time defaults
        // to UtcNow.
        int seconds = (int)(ModificationTime.Value - UnixEpoch).TotalSeconds;
        System.Array.Copy(System.BitConverter.GetBytes(seconds), 0, header, position, 4);
        position += 4;
        // Extra-flags byte 0, then 255 as the operating-system byte, which completes the fixed
        // 10-byte part.
        header[position++] = 0;
        header[position++] = byte.MaxValue;
        // The name field is written before the comment, as the gzip layout requires.
        if (nameLength != 0)
        {
            System.Array.Copy(nameBytes, 0, header, position, nameLength - 1);
            position += nameLength - 1;
            header[position++] = 0;
        }
        if (commentLength != 0)
        {
            System.Array.Copy(commentBytes, 0, header, position, commentLength - 1);
            position += commentLength - 1;
            header[position++] = 0;
        }
        // The header bypasses the engine and goes to the wrapped stream uncompressed; its length
        // is returned for use by Position.
        Engine.innerStream.Write(header, 0, header.Length);
        return header.Length;
    }

    public static byte[] CompressFile(string text)
    {
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        try
        {
            // The result is copied out with ToArray before the finally block disposes the memory
            // stream.
            System.IO.Stream compressor = new GZipOutputStream(memoryStream, Codec.Compress, ByteSource.BestCompression);
            CompressionStream2.eqn(text, compressor);
            return memoryStream.ToArray();
        }
        finally
        {
            ((System.IDisposable)memoryStream).Dispose();
        }
    }

    public static byte[] CompressBytes(byte[] data)
    {
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        try
        {
            System.IO.Stream compressor = new GZipOutputStream(memoryStream, Codec.Compress, ByteSource.BestCompression);
            CompressionStream2.eqn(data, compressor);
            return memoryStream.ToArray();
        }
        finally
        {
            ((System.IDisposable)memoryStream).Dispose();
        }
    }

    public static string DecompressToString(byte[] data)
    {
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data);
        try
        {
            // Decompression uses the default level, and nli receives both the raw array and the
            // stream that reads it.
            System.IO.Stream decompressor = new GZipOutputStream(memoryStream, Codec.Decompress);
            return CompressionStream2.nli(data, decompressor);
        }
        finally
        {
            ((System.IDisposable)memoryStream).Dispose();
        }
    }

    public static byte[] DecompressBytes(byte[] data)
    {
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data);
        try
        {
            System.IO.Stream decompressor = new GZipOutputStream(memoryStream, Codec.Decompress);
            // Follows the same pattern as DecompressToString, with nlj producing the byte result.
            return CompressionStream2.nlj(data, decompressor);
        }
        finally
        {
            ((System.IDisposable)memoryStream).Dispose();
        }
    }
}
