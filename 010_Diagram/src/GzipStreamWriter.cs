/*
 * A Stream that wraps CompressionStream3, created in GZIP mode, and passes every read, write and
 * flush to it. For writing, a gzip header is built from FileName, Comment and ModifiedTime and
 * written straight to the base stream when the core has not yet started. For reading, the name and
 * comment are copied from the core after the first Read. Dispose closes the core and only then
 * records CompressedSize. Static helpers push a whole string or byte array through a MemoryStream.
 */
using System;
using System.IO;
using System.Diagnostics;

sealed class GzipStreamWriter : Stream
{
    public GzipStreamWriter(Stream stream, CompressionMode mode)
        : this(stream, mode, CompressionLevel2.Default, false)
    {
    }

    public GzipStreamWriter(Stream stream, CompressionMode mode, CompressionLevel2 level)
        : this(stream, mode, level, false)
    {
    }

    public GzipStreamWriter(Stream stream, CompressionMode mode, bool leaveOpen)
        : this(stream, mode, CompressionLevel2.Default, leaveOpen)
    {
    }

    public GzipStreamWriter(Stream stream, CompressionMode mode, CompressionLevel2 level, bool leaveOpen)
    {
        // The shorter constructors default level to CompressionLevel2.Default and leaveOpen to
        // false.
        this.core = new CompressionStream3(stream, mode, level, h.GZIP, leaveOpen);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// Encodes the file name and comment into header bytes; the encoding name comes from
    /// StringTable.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly System.Text.Encoding HeaderEncoding = System.Text.Encoding.GetEncoding(StringTable.GetString2(-231376453));
    /// <summary>
    /// Written into the header as whole seconds since UnixEpoch; if it is still null when the
    /// header is built, it is set to DateTime.Now.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public DateTime? ModifiedTime;
    /// <summary>
    /// Length of the header EmitHeader wrote; Position adds it in the writer phase.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    int headerByteCount;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal CompressionStream3 core;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    bool disposed = false;
    /// <summary>
    /// Makes the first Read copy the name and comment from the core exactly once.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    bool firstReadDone;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string fileName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string comment;
    /// <summary>
    /// Assigned only in Dispose, so CompressedSize returns 0 until the stream is disposed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    int totalBytes;

    /// <summary>
    /// The comment embedded in the gzip stream.
    /// </summary>
    public string Comment()
    {
        return this.comment;
    }

    /// <summary>
    /// Sets the comment embedded in the gzip stream.
    /// </summary>
    /// <exception cref="System.ObjectDisposedException">The GZipStream has been disposed.</exception>
    public void Comment(string value)
    {
        // The setters throw after disposal, but the getters do not.
        if (this.disposed) throw new ObjectDisposedException(StringTable.GetString2(-231376508));
        this.comment = value;
    }

    /// <summary>
    /// Returns the filename embedded in the gzip stream.
    /// </summary>
    public string FileName()
    {
        return this.fileName;
    }

    /// <summary>
    /// Sets the filename embedded in the gzip stream.
    /// </summary>
    public void FileName(string value)
    {
        // A null name is stored as is. A name containing one string-table text has '/' turned into
        // '\\'. A name ending with a second text throws. A name containing that second text
        // elsewhere is cut down to Path.GetFileName.
        if (this.disposed) throw new ObjectDisposedException(StringTable.GetString2(-231376508));
        this.fileName = value;
        if (this.fileName == null) return;
        if (this.fileName.IndexOf(StringTable.GetString2(-231419428)) != -1)
        {
            this.fileName = this.fileName.Replace('/', '\\');
        }
        if (this.fileName.EndsWith(StringTable.GetString2(-231469155)))
        {
            throw new System.Exception(StringTable.GetString2(-231376491));
        }
        else if (this.fileName.IndexOf(StringTable.GetString2(-231469155)) != -1)
        {
            this.fileName = Path.GetFileName(this.fileName);
        }
    }

    public int CompressedSize()
    {
        return this.totalBytes;
    }

    public cul CompressionStrategy()
    {
        return this.core.FlushMode;
    }

    public void CompressionStrategy(cul value)
    {
        if (this.disposed) throw new ObjectDisposedException(StringTable.GetString2(-231376508));
        this.core.FlushMode = value;
    }

    /// <summary>
    /// The size of the working buffer.
    /// </summary>
    public int BufferSize()
    {
        return this.core.BufferSize;
    }

    /// <summary>
    /// Sets the size of the working buffer.
    /// </summary>
    /// <exception cref="System.ObjectDisposedException">The GZipStream has been disposed.</exception>
    /// <exception cref="DiagramException5">The buffer has already been allocated, or
    /// the specified value is less than 1024.
    /// </exception>
    public void BufferSize(int value)
    {
        if (this.disposed) throw new ObjectDisposedException(StringTable.GetString2(-231376508));
        // The size can only change before the core allocates its buffer, and it must be at least
        // 1024.
        if (this.core.Buffer != null)
            throw new DiagramException5(StringTable.GetString2(-231386555));

        if (value < 1024)  // output bufsize
            throw new DiagramException5(string.Format(StringTable.GetString2(-231386562), value, 1024));

        this.core.BufferSize = value;
    }

    public long InputBytes()
    {
        return this.core.ZStreamState.wsj;
    }

    public long OutputBytes()
    {
        return this.core.ZStreamState.wsn;
    }

    /// <summary>
    /// Dispose the stream.  
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Close and yyj() run only when disposing is true; disposed is set either way, and
        // base.Dispose runs even if Close throws.
        try
        {
            if (!this.disposed)
            {
                if (disposing && this.core != null)
                {
                    this.core.Close();
                    // Runs after Close so the count includes whatever the close flushes.
                    this.totalBytes = this.core.yyj(); // calc once, when used.
                }
                this.disposed = true;
            }
        }
        finally
        {
            base.Dispose(disposing);
        }
    }

    #region Stream methods

    public override bool CanRead
    {
        get
        {
            if (this.disposed) throw new ObjectDisposedException(StringTable.GetString2(-231376508));
            return this.core.BaseStream.CanRead;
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
            if (this.disposed) throw new ObjectDisposedException(StringTable.GetString2(-231376508));
            return this.core.BaseStream.CanWrite;
        }
    }

    public override void Flush()
    {
        if (this.disposed) throw new ObjectDisposedException(StringTable.GetString2(-231376508));
        this.core.Flush();
    }

    public override long Length
    {
        get
        {
            throw new NotImplementedException();
        }
    }

    public override long Position
    {
        get
        {
            // In the writer phase this is core output bytes plus the separately written header; in
            // the reader phase, core input bytes plus core.HeaderLength. Any other phase reports
            // 0.
            if (this.core.Phase == CompressionStream3.cub.Writer)
                return this.core.ZStreamState.wsn + this.headerByteCount;
            else if (this.core.Phase == CompressionStream3.cub.Reader)
                return this.core.ZStreamState.wsj + this.core.HeaderLength;
            return 0;
        }
        set { throw new NotImplementedException(); }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (this.disposed) throw new ObjectDisposedException(StringTable.GetString2(-231376508));

        // The name and comment are copied after core.Read through the setters, so values read from
        // the stream get the same normalisation and disposal checks.
        int read = this.core.Read(buffer, offset, count);
        if (!this.firstReadDone)
        {
            this.firstReadDone = true;
            this.FileName(this.core.FileName);
            this.Comment(this.core.FileComment);
        }
        return read;
    }

    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
        throw new NotImplementedException();
    }

    public override void SetLength(long value)
    {
        throw new NotImplementedException();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (this.disposed)
            throw new ObjectDisposedException(StringTable.GetString2(-231376508));

        // While the core's Phase is Undefined, yyk() decides whether writing may begin: true
        // writes the header and stores its length, false throws InvalidOperationException.
        if (this.core.Phase == CompressionStream3.cub.Undefined)
        {
            if (this.core.yyk())
            {
                this.headerByteCount = this.EmitHeader();
            }
            else
            {
                throw new System.InvalidOperationException();
            }
        }

        this.core.Write(buffer, offset, count);
    }

    /// <summary>
    /// Builds a 10-byte fixed header followed by the optional zero-terminated file name and then
    /// the comment, and writes it to core.BaseStream, bypassing compression. Example: with no name
    /// or comment the header is 10 bytes; a name that encodes to 5 bytes adds 6.
    /// </summary>
    private int EmitHeader()
    {
        int position;
        byte[] commentBytes = this.Comment() == null ? null : HeaderEncoding.GetBytes(this.Comment());
        byte[] fileNameBytes = this.FileName() == null ? null : HeaderEncoding.GetBytes(this.FileName());
        // The +1 reserves room for the zero terminator.
        int commentLength = this.Comment() == null ? 0 : commentBytes.Length + 1;
        int fileNameLength = this.FileName() == null ? 0 : fileNameBytes.Length + 1;
        int headerLength = 10 + commentLength + fileNameLength;
        byte[] header = new byte[headerLength];
        position = 0;
        // The gzip ID bytes 31 and 139 come first, followed by compression method 8 (deflate).
        header[position++] = 31;
        header[position++] = 139;
        header[position++] = 8;
        byte flags = 0;
        if (this.Comment() != null)
        {
            // XOR on a zero byte sets the bit: 16 flags a comment and 8 flags a file name.
            flags = (byte)(flags ^ 16);
        }
        if (this.FileName() != null)
        {
            flags = (byte)(flags ^ 8);
        }
        header[position++] = flags;
        if (!this.ModifiedTime.HasValue)
        {
            this.ModifiedTime = new DateTime?(DateTime.Now);
        }
        // The timestamp is truncated to whole seconds, and BitConverter writes its four bytes in
        // the machine's byte order.
        int timestamp = (int)(this.ModifiedTime.Value - UnixEpoch).TotalSeconds;
        Array.Copy(BitConverter.GetBytes(timestamp), 0, header, position, 4);
        position += 4;
        // Extra-flags byte 0, then OS byte 255 (unknown).
        header[position++] = 0;
        header[position++] = 255;
        if (fileNameLength != 0)
        {
            Array.Copy(fileNameBytes, 0, header, position, fileNameLength - 1);
            position += fileNameLength - 1;
            header[position++] = 0;
        }
        if (commentLength != 0)
        {
            Array.Copy(commentBytes, 0, header, position, commentLength - 1);
            position += commentLength - 1;
            header[position++] = 0;
        }
        core.BaseStream.Write(header, 0, header.Length);
        return header.Length;
    }

    /// <summary>
    /// Compresses at BestCompression; CompressionStream3.yyj feeds the text through stream, and the
    /// MemoryStream contents are returned.
    /// </summary>
    public static byte[] CompressString(string text)
    {
        using (MemoryStream memoryStream = new MemoryStream())
        {
            Stream stream = new GzipStreamWriter(memoryStream, CompressionMode.Compress, CompressionLevel2.BestCompression);
            CompressionStream3.yyj(text, stream);
            return memoryStream.ToArray();
        }
    }

    public static byte[] CompressBytes(byte[] bytes)
    {
        using (MemoryStream memoryStream = new MemoryStream())
        {
            Stream stream = new GzipStreamWriter(memoryStream, CompressionMode.Compress, CompressionLevel2.BestCompression);
            CompressionStream3.yyj(bytes, stream);
            return memoryStream.ToArray();
        }
    }

    public static string DecompressToString(byte[] compressed)
    {
        using (MemoryStream memoryStream = new MemoryStream(compressed))
        {
            // The MemoryStream already wraps compressed, and the same array is also passed to yyq.
            Stream stream = new GzipStreamWriter(memoryStream, CompressionMode.Decompress);
            return CompressionStream3.yyq(compressed, stream);
        }
    }

    public static byte[] DecompressBytes(byte[] compressed)
    {
        using (MemoryStream memoryStream = new MemoryStream(compressed))
        {
            Stream stream = new GzipStreamWriter(memoryStream, CompressionMode.Decompress);
            return CompressionStream3.yyk(compressed, stream);
        }
    }
    #endregion
}
