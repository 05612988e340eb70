using System;
using System.IO;

/// <summary>
/// A stream which compresses or decompresses data on the fly.
/// </summary>
internal class CompressionStream : Stream
{
    /// <summary>
    /// All stream work is delegated to this engine. This wrapper adds disposed checks and turns off
    /// seeking and length.
    /// </summary>
    internal CompressionStream2 engine;
    private bool disposed;

    public CompressionStream(Stream outputStream, Codec usageMode) : this(outputStream, usageMode, ByteSource.DefaultCompression, false)
    {
    }

    public CompressionStream(Stream outputStream, Codec usageMode, ByteSource level)
        : this(outputStream, usageMode, level, false)
    {
    }

    public CompressionStream(Stream outputStream, Codec usageMode, bool leaveOpen)
        : this(outputStream, usageMode, ByteSource.DefaultCompression, leaveOpen)
    {
    }

    /// <summary>
    /// Every other constructor ends here. The engine is always created in streaming wrapper format.
    /// </summary>
    public CompressionStream(Stream outputStream, Codec usageMode, ByteSource level, bool leaveOpen)
    {
        this.engine = new CompressionStream2(outputStream, usageMode, level, WrapperFormat.Streaming, leaveOpen);
    }

    /// <summary>Gets the flush mode.</summary>
    /// <returns>flush mode</returns>
    public FlushMode GetSettings()
    {
        return this.engine.flushMode;
    }

    /// <summary>Sets the flush mode.</summary>
    /// <param name="value">flush mode</param>
    public void SetSettings(FlushMode value)
    {
        // The settings can still be read after dispose, but setting them throws.
        if (this.disposed)
            throw new ObjectDisposedException(uo.fmp(1901460840));
        this.engine.flushMode = value;
    }

    /// <summary>Gets value of compressor read buffer size.</summary>
    /// <returns>compressor read buffer size</returns>
    public int GetBufferSize()
    {
        return this.engine.bufferSize;
    }

    /// <summary>Sets value of compressor read buffer size.</summary>
    /// <param name="value">compressor read buffer size</param>
    public void SetBufferSize(int value)
    {
        if (this.disposed)
            throw new ObjectDisposedException(uo.fmp(1901460840));
        // The size can only be changed before the engine has allocated its output buffer. The
        // minimum is 1024 bytes, so 512 is rejected.
        if (this.engine.outputBuffer != null)
            throw new ReportFormatException(uo.fmp(1901451718));
        if (value < 1024)
            throw new ReportFormatException(string.Format(uo.fmp(1901451665), (object)value, (object)1024));
        this.engine.bufferSize = value;
    }

    /// <summary>Return current number of input bytes processed.</summary>
    /// <returns>input bytes processed</returns>
    public long GetTotalIn()
    {
        return this.engine.zStream.hfz;
    }

    /// <summary>Return current number of output bytes used.</summary>
    /// <returns>output bytes used</returns>
    public long GetTotalOut()
    {
        return this.engine.zStream.hgd;
    }

    /// <summary>Disposes the underlying stream.</summary>
    /// <param name="disposing">false if called from object's destructor.</param>
    protected override void Dispose(bool disposing)
    {
        // Disposing twice is harmless: the second call returns early, and base.Dispose still runs
        // in the finally block.
        try
        {
            if (this.disposed)
                return;
            // The engine is closed only for an explicit dispose. A finalizer call skips it because
            // managed objects may already be finalized.
            if (disposing && this.engine != null)
                this.engine.Close();
            this.disposed = true;
        }
        finally
        {
            base.Dispose(disposing);
        }
    }

    /// <summary>Gets if the stream allows reading.</summary>
    /// <returns>true if the stream allows reading.</returns>
    public override bool CanRead
    {
        get
        {
            if (this.disposed)
                throw new ObjectDisposedException(uo.fmp(1901460840));
            return this.engine.innerStream.CanRead;
        }
    }

    /// <summary>Gets if the stream allows seeking.
    /// Never true.</summary>
    /// <returns>false.</returns>
    public override bool CanSeek
    {
        get
        {
            return false;
        }
    }

    /// <summary>Gets if the stream allows writing.</summary>
    /// <returns>true if the stream allows writing</returns>
    public override bool CanWrite
    {
        get
        {
            if (this.disposed)
                throw new ObjectDisposedException(uo.fmp(1901460840));
            return this.engine.innerStream.CanWrite;
        }
    }

    /// <summary>Flushes the stream.</summary>
    public override void Flush()
    {
        if (this.disposed)
            throw new ObjectDisposedException(uo.fmp(1901460840));
        this.engine.Flush();
    }

    /// <summary>
    /// Unlike the other members, this has no disposed check.
    /// </summary>
    public void FinishStream()
    {
        this.engine.nlf();
    }

    /// <summary>Not supported.</summary>
    public override long Length
    {
        get
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>Gets position within current stream.</summary>
    public override long Position
    {
        // The position reports the output byte count while writing and the input byte count while
        // reading. It is 0 before the engine has chosen a mode.
        get
        {
            if (this.engine.state == CompressionStream2.StreamState.Writer)
                return this.engine.zStream.hgd;
            if (this.engine.state == CompressionStream2.StreamState.Reader)
                return this.engine.zStream.hfz;
            return 0L;
        }
        set
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>Reads bytes through the underlying engine.</summary>
    /// <param name="buffer">Destination buffer.</param>
    /// <param name="offset">Destination buffer offset.</param>
    /// <param name="count">Number of bytes to read.</param>
    /// <returns>Number of bytes read.</returns>
    public override int Read(byte[] buffer, int offset, int count)
    {
        if (this.disposed)
            throw new ObjectDisposedException(uo.fmp(1901460840));
        return this.engine.Read(buffer, offset, count);
    }

    /// <summary>Cannot seek.</summary>
    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    /// <summary>Cannot set length.</summary>
    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }

    /// <summary>Writes bytes through the underlying engine.</summary>
    /// <param name="buffer">Source bytes.</param>
    /// <param name="offset">Source bytes offset.</param>
    /// <param name="count">Number of bytes to write.</param>
    public override void Write(byte[] buffer, int offset, int count)
    {
        if (this.disposed)
            throw new ObjectDisposedException(uo.fmp(1901460840));
        this.engine.Write(buffer, offset, count);
    }

    /// <summary>Compresses a string in a single step.</summary>
    /// <param name="inputStreamFile">Input to be compressed.</param>
    /// <returns>Compressed bytes.</returns>
    public static byte[] CompressString(string inputStreamFile)
    {
        MemoryStream memoryStream = new MemoryStream();
        try
        {
            // The compressing stream is never disposed here, so it must finish and flush itself
            // into the memory stream before ToArray is called.
            Stream outputStream = (Stream)new CompressionStream((Stream)memoryStream, Codec.Input, ByteSource.Best);
            CompressionStream2.eqn(inputStreamFile, outputStream);
            return memoryStream.ToArray();
        }
        finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
    }

    /// <summary>Compresses bytes in a single step.</summary>
    /// <param name="inputStream">Input to be compressed.</param>
    /// <returns>Compressed bytes.</returns>
    public static byte[] CompressBytes(byte[] inputStream)
    {
        MemoryStream memoryStream = new MemoryStream();
        try
        {
            Stream outputStream = (Stream)new CompressionStream((Stream)memoryStream, Codec.Input, ByteSource.Best);
            CompressionStream2.eqn(inputStream, outputStream);
            return memoryStream.ToArray();
        }
        finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
    }

    /// <summary>Decompresses bytes into a string in a single step.</summary>
    /// <param name="inputStream">Input to be decompressed.</param>
    /// <returns>Decompressed text.</returns>
    public static string DecompressToString(byte[] inputStream)
    {
        // The memory stream is built over the same array that is also passed to the helper.
        MemoryStream memoryStream = new MemoryStream(inputStream);
        try
        {
            Stream outputStream = (Stream)new CompressionStream((Stream)memoryStream, Codec.Output);
            return CompressionStream2.nli(inputStream, outputStream);
        }
        finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
    }

    /// <summary>Decompresses bytes in a single step.</summary>
    /// <param name="inputStream">Input to be decompressed.</param>
    /// <returns>Decompressed bytes.</returns>
    public static byte[] DecompressBytes(byte[] inputStream)
    {
        MemoryStream memoryStream = new MemoryStream(inputStream);
        try
        {
            Stream outputStream = (Stream)new CompressionStream((Stream)memoryStream, Codec.Output);
            return CompressionStream2.nlj(inputStream, outputStream);
        }
        finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
    }
}
