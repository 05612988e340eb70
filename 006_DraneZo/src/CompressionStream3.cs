/*
 * Exposes a zlib-format DeflateEngine as a forward-only Stream: reads and writes pass straight
 * through to the engine, while seeking, setting the length and reading Length are not supported.
 * Most members first check the disposed flag and throw ObjectDisposedException. Close and Dispose
 * share ReleaseResources, so the engine is closed at most once. Position follows the engine's
 * direction, and the static helpers hand one-shot string and buffer conversions to DeflateEngine.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

internal sealed class CompressionStream3 : System.IO.Stream, System.IDisposable
{
    internal DeflateEngine innerStream;
    private bool disposed;
    public CompressionStream3(System.IO.Stream stream, CompressionMode3 mode, CompressionLevel level, bool leaveOpen)
    {
        // The format is fixed to zlib here; mode, level and leaveOpen go through unchanged, so
        // whether the base stream closes along with this wrapper is decided by the engine.
        innerStream = new DeflateEngine(stream, mode, level, StreamFormat.Zlib, leaveOpen);
    }

    public StreamInfo GetKeyData()
    {
        return innerStream.KeyData;
    }
    public void SetKeyData(StreamInfo keyData)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580212899));
        }

        innerStream.KeyData = keyData;
    }
    public int GetBlockSize()
    {
        return innerStream.BlockSize;
    }
    /// <summary>
    /// Block size may only change before the engine has a work buffer, and values under 128 are
    /// refused: 64 throws, 128 is accepted.
    /// </summary>
    public void SetBlockSize(int size)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580212899));
        }

        if (innerStream.WorkBuffer != null)
        {
            throw new CompressionException2(StringDecoder2.GetString(1580254170));
        }

        if (size < 128)
        {
            throw new CompressionException2(string.Format(StringDecoder2.GetString(1580254093), (object)size));
        }

        innerStream.BlockSize = size;
    }
    public long GetBaseOffset()
    {
        return innerStream.Codec.BaseOffset;
    }
    public long GetEndOffset()
    {
        return innerStream.Codec.EndOffset;
    }

    public override void Close()
    {
        ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }
    /// <summary>
    /// The flag makes repeated Close or Dispose calls do nothing; with disposing false the engine
    /// is left open but the wrapper still counts as disposed.
    /// </summary>
    protected void ReleaseResources(bool disposing)
    {
        if (!disposed)
        {
            if (disposing && innerStream != null)
            {
                innerStream.Close();
            }

            disposed = true;
        }
    }

    /// <summary>
    /// After disposal this throws instead of returning false.
    /// </summary>
    public override bool CanRead
    {
        get
        {
            if (disposed)
            {
                throw new System.ObjectDisposedException(StringDecoder2.GetString(1580212899));
            }

            return innerStream.BaseStream.CanRead;
        }
    }

    /// <summary>
    /// Always false, with no disposed check.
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
                throw new System.ObjectDisposedException(StringDecoder2.GetString(1580212899));
            }

            return innerStream.BaseStream.CanWrite;
        }
    }

    public override void Flush()
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580212899));
        }

        innerStream.Flush();
    }

    public override long Length
    {
        get
        {
            throw new System.NotSupportedException();
        }
    }

    public override long Position
    {
        // No disposed check here: a writer reports the codec's end offset, a reader its base
        // offset, and an engine in neither state gives 0.
        get
        {
            if (innerStream.State == DeflateEngine.EngineState.Writer)
            {
                return innerStream.Codec.EndOffset;
            }

            if (innerStream.State == DeflateEngine.EngineState.Reader)
            {
                return innerStream.Codec.BaseOffset;
            }

            return 0L;
        }
        set
        {
            throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// The arguments are handed to the engine as given, with no checks of their own.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580212899));
        }

        return innerStream.Read(buffer, offset, count);
    }

    public override System.Threading.Tasks.Task<int> ReadAsync(byte[] buffer, int offset, int count, System.Threading.CancellationToken cancellationToken)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580212899));
        }

        return innerStream.ReadAsync(buffer, offset, count, cancellationToken);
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
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580212899));
        }

        innerStream.Write(buffer, offset, count);
    }

    public override System.Threading.Tasks.Task WriteAsync(byte[] buffer, int offset, int count, System.Threading.CancellationToken cancellationToken)
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580212899));
        }

        return innerStream.WriteAsync(buffer, offset, count, cancellationToken);
    }

    /// <summary>
    /// Compresses the whole text in one call through DeflateEngine, passing this type along.
    /// </summary>
    public static byte[] LoadFromString(string text)
    {
        return DeflateEngine.CompressString(text, typeof(CompressionStream3));
    }
    /// <summary>
    /// Compresses a whole buffer in one call.
    /// </summary>
    public static byte[] ProtectBytes(byte[] data)
    {
        return DeflateEngine.CompressBuffer(data, typeof(CompressionStream3));
    }
    /// <summary>
    /// Reverses LoadFromString, decompressing a buffer back into text.
    /// </summary>
    public static string UnprotectToString(byte[] data)
    {
        return DeflateEngine.UncompressString(data, typeof(CompressionStream3));
    }
    /// <summary>
    /// Reverses ProtectBytes.
    /// </summary>
    public static byte[] UnprotectBytes(byte[] data)
    {
        return DeflateEngine.UncompressBuffer(data, typeof(CompressionStream3));
    }

    /// <summary>
    /// Does the same work as Close, so either may be called and a second call finds the flag
    /// already set.
    /// </summary>
    public void Dispose()
    {
        ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }
}
