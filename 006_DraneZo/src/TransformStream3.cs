internal sealed partial class TransformStream3 : System.IO.Stream
{
    /// <summary>
    /// Holds the compression settings, buffer and counters; the stream members below forward to it.
    /// </summary>
    internal DeflateCore Inner;
    internal System.IO.Stream BaseStream;

    /// <summary>
    /// The setters, CanRead, CanWrite, Flush, Read and Write check this flag and throw
    /// ObjectDisposedException once it is set.
    /// </summary>
    private bool disposed;
    public TransformStream3(System.IO.Stream stream, CompressionLevel2 mode, CompressionStrategy level, bool leaveOpen)
    {
        BaseStream = stream;
        // The core gets the same stream and leaveOpen flag, with WindowBits.Deflate.
        Inner = new DeflateCore(stream, mode, level, WindowBits.Deflate, leaveOpen);
    }

    /// <summary>
    /// The flush mode, format and dictionary size live on Inner, and this class keeps no copy of
    /// them.
    /// </summary>
    public StreamHeader GetMode()
    {
        return Inner.flushMode;
    }

    public void SetMode(StreamHeader value)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
        }

        Inner.flushMode = value;
    }
    public int GetDictionarySize()
    {
        return Inner.bufferSize;
    }

    public void SetDictionarySize(int size)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
        }

        // The size can change only before Inner has a buffer; after that the setter throws
        // ValidationException.
        if (Inner.buffer != null)
        {
            throw new ValidationException(StringDecoder2.GetString(1580254170));
        }

        // Sizes under 1024 are rejected, so 512 throws while 1024 is accepted; the message carries
        // the rejected size and the minimum.
        if (size < 1024)
        {
            throw new ValidationException(string.Format(StringDecoder2.GetString(1579496602), size, 1024));
        }

        Inner.bufferSize = size;
    }
    public DeflateOptions GetFormat()
    {
        return Inner.deflateOptions;
    }

    public void SetFormat(DeflateOptions value)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
        }

        Inner.deflateOptions = value;
    }
    /// <summary>
    /// Both counters come straight from the deflater's input and output totals.
    /// </summary>
    public long GetBytesRead()
    {
        return Inner.deflater.TotalBytesIn;
    }

    public long GetBytesWritten()
    {
        return Inner.deflater.TotalBytesOut;
    }

    public override bool CanRead
    {
        get
        {
            if (disposed)
            {
                throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
            }
            // Readability and writability are those of the core's base stream.
            return Inner.baseStream.CanRead;
        }
    }

    /// <summary>
    /// Seeking is not supported: Seek, SetLength, Length and the Position setter all throw
    /// NotImplementedException.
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
            if (disposed)
            {
                throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
            }
            return Inner.baseStream.CanWrite;
        }
    }

    public override void Flush()
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
        }

        Inner.Flush();
    }
    public override long Length
    {
        get
        {
            throw new System.NotImplementedException();
        }
    }

    public override long Position
    {
        get
        {
            // In state 0 this reports the deflater's output total, in the Reader state its input
            // total, and otherwise 0.
            if (Inner.state == 0)
            {
                return Inner.deflater.TotalBytesOut;
            }

            if (Inner.state == DeflateCore.StreamMode.Reader)
            {
                return Inner.deflater.TotalBytesIn;
            }

            return 0;
        }
        set
        {
            throw new System.NotImplementedException();
        }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
        }

        return Inner.Read(buffer, offset, count);
    }

    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
        throw new System.NotImplementedException();
    }

    public override void SetLength(long value)
    {
        throw new System.NotImplementedException();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
        }

        Inner.Write(buffer, offset, count);
    }
    /// <summary>
    /// Compresses text into an in-memory buffer with BestCompression, and returns the buffer
    /// contents once DeflateCore.WriteText returns.
    /// </summary>
    public static byte[] CompressString(string text)
    {
        using System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        System.IO.Stream dest = new TransformStream3(memoryStream, CompressionLevel2.Compress, CompressionStrategy.BestCompression);

        DeflateCore.WriteText(text, dest);
        return memoryStream.ToArray();
    }

    /// <summary>
    /// Follows the same steps as CompressString, but for raw bytes.
    /// </summary>
    public static byte[] CompressBytes(byte[] data)
    {
        using System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        System.IO.Stream dest = new TransformStream3(memoryStream, CompressionLevel2.Compress, CompressionStrategy.BestCompression);

        DeflateCore.WriteBytes(data, dest);
        return memoryStream.ToArray();
    }

    /// <summary>
    /// Wraps data in a memory stream for decompression; DeflateCore.ReadAllText receives both the
    /// raw array and the wrapping stream.
    /// </summary>
    public static string DecompressString(byte[] data)
    {
        using System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data);
        System.IO.Stream source = new TransformStream3(memoryStream, CompressionLevel2.Decompress);
        return DeflateCore.ReadAllText(data, source);
    }

    /// <summary>
    /// Follows the same steps as DecompressString, but returns bytes through
    /// DeflateCore.ReadAllBytes.
    /// </summary>
    public static byte[] DecompressBytes(byte[] data)
    {
        using System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data);
        System.IO.Stream source = new TransformStream3(memoryStream, CompressionLevel2.Decompress);
        return DeflateCore.ReadAllBytes(data, source);
    }
}
