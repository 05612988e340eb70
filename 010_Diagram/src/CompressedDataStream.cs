/*
 * Wraps a base stream in a Deflate-flavored engine that does the actual compressing or
 * decompressing, in the direction given by the mode. Reads, writes and flushes are forwarded to
 * that engine. The setters, CanRead, CanWrite, Flush, Read and Write throw ObjectDisposedException
 * once the stream is disposed. Seeking, Length and setting Position are unsupported, and reading
 * Position returns the engine's running byte totals. Static helpers compress or decompress a whole
 * string or byte array through an in-memory stream in one call.
 */
using System;
using System.IO;

/// <summary>
/// Stream that compresses or decompresses the data passing through it.
/// </summary>
internal sealed class CompressedDataStream : Stream
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal CompressionStream3 compressor;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal Stream baseStream;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool disposed;

    /// <summary>
    /// Shorter overloads fill in CompressionLevel2.Default and leaveOpen false.
    /// </summary>
    public CompressedDataStream(Stream s, CompressionMode mode)
        : this(s, mode, CompressionLevel2.Default, false)
    {
    }

    public CompressedDataStream(Stream s, CompressionMode mode, CompressionLevel2 level)
        : this(s, mode, level, false)
    {
    }

    public CompressedDataStream(Stream s, CompressionMode mode, bool leaveOpen)
        : this(s, mode, CompressionLevel2.Default, leaveOpen)
    {
    }

    public CompressedDataStream(Stream s, CompressionMode mode, CompressionLevel2 level, bool leaveOpen)
    {
        this.baseStream = s;
        // The engine, not this wrapper, receives leaveOpen. baseStream is only stored, and CanRead
        // and CanWrite consult the engine's own BaseStream.
        this.compressor = new CompressionStream3(s, mode, level, StreamFlavor.Deflate, leaveOpen);
    }

    public Codec GetCodec()
    {
        return this.compressor.FlushMode;
    }

    public void SetCodec(Codec value)
    {
        if (this.disposed)
            throw new ObjectDisposedException(StringTable.GetString2(-231386503));

        this.compressor.FlushMode = value;
    }

    public int BufferSize()
    {
        return this.compressor.BufferSize;
    }

    public void SetBufferSize(int value)
    {
        if (this.disposed)
            throw new ObjectDisposedException(StringTable.GetString2(-231386503));

        // Once the engine's Buffer exists the size can no longer change, so this must be called
        // before that point.
        if (this.compressor.Buffer != null)
            throw new DiagramException5(StringTable.GetString2(-231386555));

        // Sizes below 1024 are rejected with a message formatted from the value and the 1024
        // minimum, e.g. 512 throws and 1024 is accepted.
        if (value < 1024)
            throw new DiagramException5(string.Format(StringTable.GetString2(-231386562), value, 1024));

        this.compressor.BufferSize = value;
    }

    public TrailerOptions Options()
    {
        return this.compressor.Trailer;
    }

    public void SetOptions(TrailerOptions value)
    {
        if (this.disposed)
            throw new ObjectDisposedException(StringTable.GetString2(-231386503));

        this.compressor.Trailer = value;
    }

    /// <summary>
    /// Byte totals come from the engine's state, not from counts kept by this wrapper.
    /// </summary>
    public long BytesRead()
    {
        return this.compressor.ZStreamState.TotalBytesIn;
    }

    public long BytesWritten()
    {
        return this.compressor.ZStreamState.TotalBytesOut;
    }

    protected override void Dispose(bool disposing)
    {
        try
        {
            // The disposed flag makes repeated Dispose calls close the engine at most once. The
            // engine is closed only when disposing is true, and base.Dispose runs even if Close
            // throws.
            if (!this.disposed)
            {
                if (disposing && compressor != null)
                    compressor.Close();

                this.disposed = true;
            }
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
            if (this.disposed)
                throw new ObjectDisposedException(StringTable.GetString2(-231386503));
            else
                return this.compressor.BaseStream.CanRead;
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
            if (this.disposed)
                throw new ObjectDisposedException(StringTable.GetString2(-231386503));
            else
                return this.compressor.BaseStream.CanWrite;
        }
    }

    public override void Flush()
    {
        if (this.disposed)
            throw new ObjectDisposedException(StringTable.GetString2(-231386503));

        this.compressor.Flush();
    }

    public override long Length
    {
        get { throw new NotSupportedException(); }
    }

    public override long Position
    {
        get
        {
            // Reports compressed output while writing and input consumed while reading. Before the
            // engine enters either phase it returns 0.
            if (this.compressor.Phase == CompressionStream3.StreamPhase.Writer)
                return this.compressor.ZStreamState.TotalBytesOut;
            else if (this.compressor.Phase == CompressionStream3.StreamPhase.Reader)
                return this.compressor.ZStreamState.TotalBytesIn;
            else
                return 0;
        }
        set { throw new NotSupportedException(); }
    }

    public override int Read(byte[] buf, int offset, int count)
    {
        if (this.disposed)
            throw new ObjectDisposedException(StringTable.GetString2(-231386503));

        return this.compressor.Read(buf, offset, count);
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }

    public override void Write(byte[] buf, int offset, int count)
    {
        if (this.disposed)
            throw new ObjectDisposedException(StringTable.GetString2(-231386503));

        this.compressor.Write(buf, offset, count);
    }

    public static byte[] CompressString(string s)
    {
        // ToArray is taken right after WriteCompressed returns, so the compressed bytes must
        // already be in ms at that point. ms is disposed in every case after the array is copied
        // out.
        MemoryStream ms = new MemoryStream();
        try
        {
            Stream zos = new CompressedDataStream(ms, CompressionMode.Compress, CompressionLevel2.BestCompression);
            CompressionStream3.WriteCompressed(s, zos);
            return ms.ToArray();
        }
        finally
        {
            ms.Dispose();
        }
    }

    public static byte[] CompressBytes(byte[] buf)
    {
        MemoryStream ms = new MemoryStream();
        try
        {
            // Same pattern as CompressString, but for a raw byte array at the best compression
            // level.
            Stream zos = new CompressedDataStream(ms, CompressionMode.Compress, CompressionLevel2.BestCompression);
            CompressionStream3.WriteCompressed(buf, zos);
            return ms.ToArray();
        }
        finally
        {
            ms.Dispose();
        }
    }

    public static string DecompressToString(byte[] buf)
    {
        // Wraps the input array for reading; the helper receives buf itself as well as the
        // decompressing stream.
        MemoryStream ms = new MemoryStream(buf);
        try
        {
            Stream zis = new CompressedDataStream(ms, CompressionMode.Decompress);
            return CompressionStream3.ReadDecompressedText(buf, zis);
        }
        finally
        {
            ms.Dispose();
        }
    }

    public static byte[] DecompressBytes(byte[] buf)
    {
        MemoryStream ms = new MemoryStream(buf);
        try
        {
            Stream zis = new CompressedDataStream(ms, CompressionMode.Decompress);
            return CompressionStream3.ReadDecompressedBytes(buf, zis);
        }
        finally
        {
            ms.Dispose();
        }
    }
}
