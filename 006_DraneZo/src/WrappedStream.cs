/*
 * Stream adapter that forwards reads, writes and flushes to a StreamCore built over the given
 * stream with little-endian kind. It exposes that core's sink, buffer size, policy and codec
 * offsets. Setters and I/O members throw ObjectDisposedException once disposed, while plain
 * getters do not check. The stream cannot seek, and length and position cannot be set. Static
 * helpers compress and uncompress whole strings and byte arrays through StreamCore, passing this
 * type.
 */
using System;
using System.Linq;
using DraneZo.Tagged;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Ink;
using System.Security.Cryptography;
using System.Drawing.Imaging;

internal sealed class WrappedStream : Stream, IDisposable
{
    /// <summary>
    /// Every stream member delegates to this core. After disposal it remains referenced but closed.
    /// </summary>
    internal StreamCore Inner;
    /// <summary>
    /// Set once by DisposeCore. Later Close or Dispose calls then do nothing.
    /// </summary>
    private bool disposed;
    public WrappedStream(Stream stream, CompressionMode3 mode, CompressionLevel2 level, bool leaveOpen)
    {
        Inner = new StreamCore(stream, mode, level, StreamKind.LittleEndian, leaveOpen);
    }
    public StreamSink GetSink()
    {
        return Inner.sink;
    }
    public void SetSink(StreamSink sink)
    {
        if (disposed) {
            throw new ObjectDisposedException(StringTable5.Lookup(-845060798));
        }
        Inner.sink = sink;
    }
    public int GetBufferSize()
    {
        return Inner.bufferSize;
    }
    public void SetBufferSize(int bufferSize)
    {
        if (disposed) {
            throw new ObjectDisposedException(StringTable5.Lookup(-845060798));
        }
        // The size is fixed once Inner has allocated its work buffer.
        if (Inner.workBuffer != null) {
            throw new ArgumentRangeError(StringTable5.Lookup(-845060770));
        }
        // 128 is the smallest accepted size: 127 throws, 128 is stored.
        if (bufferSize < 128) {
            throw new ArgumentRangeError(string.Format(StringTable5.Lookup(-845060859), bufferSize));
        }
        Inner.bufferSize = bufferSize;
    }
    public StreamPolicy GetPolicy()
    {
        return Inner.policy;
    }
    public void SetPolicy(StreamPolicy policy)
    {
        if (disposed) {
            throw new ObjectDisposedException(StringTable5.Lookup(-845060798));
        }
        Inner.policy = policy;
    }
    public long GetOriginOffset()
    {
        return Inner.codec.originOffset;
    }
    public long GetEndOffset()
    {
        return Inner.codec.endOffset;
    }
    /// <summary>
    /// Close and Dispose both end in DisposeCore(true). Stream.Dispose on a base reference also
    /// calls Close, so every path closes Inner.
    /// </summary>
    public override void Close()
    {
        DisposeCore(true);
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// With disposing false, only the flag is set and Inner is not closed.
    /// </summary>
    protected void DisposeCore(bool disposing)
    {
        if (!disposed) {
            if (disposing) {
                if (Inner != null) {
                    Inner.Close();
                }
            }
            disposed = true;
        }
    }
    public override bool CanRead
    {
        get {
            if (disposed) {
                throw new ObjectDisposedException(StringTable5.Lookup(-845060798));
            }
            return Inner.baseStream.CanRead;
        }
    }
    public override bool CanSeek
    {
        get {
            // Seeking is unsupported. Length, Seek, SetLength and the Position setter all throw
            // NotSupportedException.
            return false;
        }
    }
    public override bool CanWrite
    {
        get {
            if (disposed) {
                throw new ObjectDisposedException(StringTable5.Lookup(-845060798));
            }
            return Inner.baseStream.CanWrite;
        }
    }
    public override void Flush()
    {
        if (disposed) {
            throw new ObjectDisposedException(StringTable5.Lookup(-845060798));
        }
        Inner.Flush();
    }
    public override long Length
    {
        get {
            throw new NotSupportedException();
        }
    }
    public override long Position
    {
        get {
            // Position reports the codec's end offset in mode None, its origin offset in Decrypt
            // mode, and 0 for any other mode.
            if (Inner.mode == StreamCore.SeekMode.None) {
                return Inner.codec.endOffset;
            }
            if (Inner.mode == StreamCore.SeekMode.Decrypt) {
                return Inner.codec.originOffset;
            }
            return 0L;
        }
        set {
            throw new NotSupportedException();
        }
    }
    public override int Read(byte[] array, int offset, int count)
    {
        if (disposed) {
            throw new ObjectDisposedException(StringTable5.Lookup(-845060798));
        }
        return Inner.Read(array, offset, count);
    }
    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }
    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }
    public override void Write(byte[] array, int offset, int count)
    {
        if (disposed) {
            throw new ObjectDisposedException(StringTable5.Lookup(-845060798));
        }
        Inner.Write(array, offset, count);
    }
    /// <summary>
    /// One-shot helpers that process a whole buffer or string at once without creating a
    /// WrappedStream instance.
    /// </summary>
    public static byte[] ToBytes(string text)
    {
        return StreamCore.CompressString(text, typeof(WrappedStream));
    }
    public static byte[] Compress(byte[] bytes)
    {
        return StreamCore.CompressBuffer(bytes, typeof(WrappedStream));
    }
    public static string ToText(byte[] bytes)
    {
        return StreamCore.UncompressString(bytes, typeof(WrappedStream));
    }
    public static byte[] Decompress(byte[] bytes)
    {
        return StreamCore.UncompressBuffer(bytes, typeof(WrappedStream));
    }
    /// <summary>
    /// The new keyword hides Stream.Dispose. Calls through a WrappedStream reference run this, and
    /// calls through Stream run Close, with the same effect.
    /// </summary>
    public new void Dispose()
    {
        DisposeCore(true);
        GC.SuppressFinalize(this);
    }
}
