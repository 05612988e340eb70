/*
 * Read-only view of a stream that treats the base stream's position at construction as offset
 * zero. Reads pass straight through, and Position, Length and Seek shift values by that start
 * offset; writing and resizing throw NotSupportedException. The position is shared with the base
 * stream, so moving either one moves both.
 */
using System.IO;
using System;
internal sealed class SubStream : Stream, IDisposable
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private long startOffset;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Stream baseStream;
    public SubStream(Stream stream)
    {
        // Reading Position here throws NotSupportedException for streams that cannot seek.
        startOffset = stream.Position;
        baseStream = stream;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        // Reads have no length limit and can run to the base stream's end.
        return baseStream.Read(buffer, offset, count);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        throw new NotSupportedException();
    }

    public override bool CanRead
    {
        get
        {
            return baseStream.CanRead;
        }
    }

    public override bool CanSeek
    {
        get
        {
            return baseStream.CanSeek;
        }
    }

    public override bool CanWrite
    {
        get
        {
            return false;
        }
    }

    public override void Flush()
    {
        baseStream.Flush();
    }

    public override long Length
    {
        get
        {
            // Length is the base stream's full length, shifted by the start offset.
            return baseStream.Length - startOffset;
        }
    }

    public override long Position
    {
        get
        {
            return baseStream.Position - startOffset;
        }
        set
        {
            baseStream.Position = startOffset + value;
        }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        // Only a Begin origin is shifted. With start 100, Seek(10, Begin) moves the base to 110
        // and returns 10. Current and End offsets pass through unchanged, but the returned
        // position is still reduced by the start.
        return baseStream.Seek(origin == SeekOrigin.Begin ? startOffset + offset : offset, origin) - startOffset;
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }

    void System.IDisposable.Dispose()
    {
        Close();
    }

    public override void Close()
    {
        base.Close();
    }
}
