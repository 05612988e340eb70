/*
 * Wraps an inner stream, forwarding every call and counting bytes written and read. Write adds the
 * requested count once the inner write returns. RewindWrittenBytes subtracts from that count and,
 * when the inner stream is also a CountingStream3, rewinds it by the same amount so stacked
 * counters agree. Seeking leaves the counters untouched, so GetWriteOffset reports net bytes
 * written through this wrapper rather than the inner position.
 */
using System;
using System.IO;

internal sealed class CountingStream3 : Stream
{
    private Stream inner;
    private long bytesWritten;
    private long bytesRead;

    public CountingStream3(Stream stream)
    {
        inner = stream;
    }

    internal long GetWriteOffset()
    {
        return bytesWritten;
    }

    public void RewindWrittenBytes(long count)
    {
        // The count is subtracted before the check. If it exceeds the bytes counted, the exception
        // leaves the counter negative and the inner stream is not rewound.
        bytesWritten -= count;
        if (bytesWritten < 0)
            throw new InvalidOperationException();
        if (inner is CountingStream3)
            ((CountingStream3)inner).RewindWrittenBytes(count);
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        int read = inner.Read(buffer, offset, count);
        bytesRead += read;
        return read;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        inner.Write(buffer, offset, count);
        // Stream.Write returns nothing, so the full count is added once the inner call completes
        // without throwing.
        bytesWritten += count;
    }

    public override bool CanRead
    {
        get
        {
            return inner.CanRead;
        }
    }

    public override bool CanSeek
    {
        get
        {
            return inner.CanSeek;
        }
    }

    public override bool CanWrite
    {
        get
        {
            return inner.CanWrite;
        }
    }

    public override void Flush()
    {
        inner.Flush();
    }

    public override long Length
    {
        get
        {
            return inner.Length;
        }
    }

    public override long Position
    {
        get
        {
            return inner.Position;
        }
        set
        {
            inner.Seek(value, SeekOrigin.Begin);
        }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        long position = inner.Seek(offset, origin);
        return position;
    }

    public override void SetLength(long value)
    {
        inner.SetLength(value);
    }
}
