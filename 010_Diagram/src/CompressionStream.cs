/*
 * Presents zlib-format compression or decompression as a forward-only Stream by passing reads,
 * writes, flushing and closing to a CompressionStream3 core. The core is created once in the
 * constructor with the Zlib flavor. Every other member reads or changes the core's state, and most
 * of them throw ObjectDisposedException after Dispose. Seeking, Length and setting Position are
 * not supported; reading Position returns byte totals from the core instead. Static helpers wrap a
 * MemoryStream to compress or decompress a whole string or byte array in one call.
 */
using System;
using System.Diagnostics;
using System.IO;

internal sealed class CompressionStream
    : Stream
{
    /// <summary>
    /// Wrapped engine that holds the base stream, mode, buffer, flush setting and byte counters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal CompressionStream3 Core;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool disposed;

    /// <summary>
    /// The shorter constructors fill in CompressionLevel.Default and leaveOpen false, and all of
    /// them chain to the four-argument constructor.
    /// </summary>
    public CompressionStream(Stream stream, CompressionMode mode)
        : this(stream,mode,CompressionLevel.Default,false)
    {
    }

    public CompressionStream(Stream stream, CompressionMode mode, CompressionLevel level)
        : this(stream,mode,level,false)
    {
    }

    public CompressionStream(Stream stream, CompressionMode mode, bool leaveOpen)
        : this(stream,mode,CompressionLevel.Default,leaveOpen)
    {
    }

    public CompressionStream(Stream stream, CompressionMode mode, CompressionLevel level, bool leaveOpen)
    {
        this.Core=new CompressionStream3(stream,mode,level,ZlibStreamFlavor.Zlib,leaveOpen);
    }

    public FlushType Preferences()
    {
        return this.Core.FlushMode;
    }

    public void SetPreferences(FlushType flushType)
    {
        if(this.disposed)
        {
            throw new ObjectDisposedException(StringTable.GetString2(-231391882));
        }
        this.Core.FlushMode=flushType;
    }

    public int GetBufferSize()
    {
        return this.Core.BufferSize;
    }

    /// <summary>
    /// The size can change only while the core has no buffer yet, and it must be at least 1024
    /// bytes; for example 512 throws and 1024 is accepted.
    /// </summary>
    public void SetBufferSize(int size)
    {
        if(this.disposed)
        {
            throw new ObjectDisposedException(StringTable.GetString2(-231391882));
        }
        if(this.Core.Buffer != null)
        {
            throw new DiagramException5(StringTable.GetString2(-231386555));
        }
        if(size < 1024)
        {
            throw new DiagramException5(string.Format(StringTable.GetString2(-231386562),size,1024));
        }
        this.Core.BufferSize=size;
    }

    /// <summary>
    /// Both counters are read straight from the core's ZStreamState; Position returns one of them
    /// depending on phase.
    /// </summary>
    public long TotalBytesIn()
    {
        return this.Core.ZStreamState.TotalBytesIn;
    }

    public long TotalBytesOut()
    {
        return this.Core.ZStreamState.TotalBytesOut;
    }

    /// <summary>
    /// Closes the core only on explicit disposal but marks the stream disposed either way, so
    /// repeat calls skip the close. The finally block runs base.Dispose even if Close throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        try
        {
            if(!this.disposed)
            {
                if(disposing && this.Core != null)
                {
                    this.Core.Close();
                }
                this.disposed=true;
            }
        }finally
        {
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Mirrors the base stream, so this wrapper is readable or writable exactly when the underlying
    /// stream is.
    /// </summary>
    public override bool CanRead
    {
        get
        {
            if(this.disposed)
            {
                throw new ObjectDisposedException(StringTable.GetString2(-231391882));
            }
            return this.Core.BaseStream.CanRead;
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
            if(this.disposed)
            {
                throw new ObjectDisposedException(StringTable.GetString2(-231391882));
            }
            return this.Core.BaseStream.CanWrite;
        }
    }

    /// <summary>
    /// Pushes pending data through the core and throws after Dispose.
    /// </summary>
    public override void Flush()
    {
        if(this.disposed)
        {
            throw new ObjectDisposedException(StringTable.GetString2(-231391882));
        }
        this.Core.Flush();
    }

    public void Finish()
    {
        this.Core.Finish();
    }

    public override long Length
    {
        get
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Writer phase returns TotalBytesOut, reader phase returns TotalBytesIn, and any other phase
    /// returns 0. It is a running count, not a seekable offset.
    /// </summary>
    public override long Position
    {
        get
        {
            if(this.Core.Phase == CompressionStream3.StreamMode.Writer)
            {
                return this.Core.ZStreamState.TotalBytesOut;
            }
            if(this.Core.Phase == CompressionStream3.StreamMode.Reader)
            {
                return this.Core.ZStreamState.TotalBytesIn;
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
        if(this.disposed)
        {
            throw new ObjectDisposedException(StringTable.GetString2(-231391882));
        }
        return this.Core.Read(buffer,offset,count);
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
        if(this.disposed)
        {
            throw new ObjectDisposedException(StringTable.GetString2(-231391882));
        }
        this.Core.Write(buffer,offset,count);
    }

    /// <summary>
    /// Compresses at CompressionLevel.Best into a memory buffer and returns what
    /// CompressionStream3.Compress has written there by the time it returns.
    /// </summary>
    public static byte[] CompressString(string text)
    {
        MemoryStream memoryStream=new MemoryStream();
        try
        {
            Stream compressor=new CompressionStream(memoryStream,CompressionMode.Compress,CompressionLevel.Best);
            CompressionStream3.Compress(text,compressor);
            // ToArray copies the buffer contents, so the result stays valid after the finally
            // block disposes the memory stream.
            return memoryStream.ToArray();
        }finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
    }

    public static byte[] CompressBytes(byte[] data)
    {
        MemoryStream memoryStream=new MemoryStream();
        try
        {
            Stream compressor=new CompressionStream(memoryStream,CompressionMode.Compress,CompressionLevel.Best);
            CompressionStream3.Compress(data,compressor);
            return memoryStream.ToArray();
        }finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
    }

    /// <summary>
    /// The same data array backs the memory stream and is also passed to DecompressString alongside
    /// the decompressor.
    /// </summary>
    public static string DecompressToString(byte[] data)
    {
        MemoryStream memoryStream=new MemoryStream(data);
        try
        {
            Stream decompressor=new CompressionStream(memoryStream,CompressionMode.Decompress);
            return CompressionStream3.DecompressString(data,decompressor);
        }finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
    }

    public static byte[] DecompressBytes(byte[] data)
    {
        MemoryStream memoryStream=new MemoryStream(data);
        try
        {
            Stream decompressor=new CompressionStream(memoryStream,CompressionMode.Decompress);
            return CompressionStream3.DecompressBuffer(data,decompressor);
        }finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
    }
}
