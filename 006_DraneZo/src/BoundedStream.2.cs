/*
 * Wraps another stream and passes every byte read or written through a ByteCounter. When a limit
 * is set, reads end once counter.gqkx() reaches maxLength. Read and Write forward to the inner
 * stream, Position and Length are answered from the counter and the limit, and seeking is not
 * supported. Closing also closes the inner stream unless leaveOpen is set.
 */
using System;
using System.IO;

internal sealed class BoundedStream : Stream, IDisposable
{

    private Stream innerStream;
    private ByteCounter counter;
    /// <summary>
    /// -99 marks "no limit": Read skips clamping and Length falls back to the inner stream's
    /// length.
    /// </summary>
    private long maxLength = -99;
    private bool leaveOpen;

    private BoundedStream(bool leaveOpen, long maxLength, Stream stream)
    {
        innerStream = stream;
        counter = new ByteCounter();
        this.maxLength = maxLength;
        this.leaveOpen = leaveOpen;
    }

    public long GetBytesRead()
    {
        return counter.gqkx();
    }

    public int GetLastReadCount()
    {
        return counter.gqky();
    }

    public bool IsLeaveOpen()
    {
        return leaveOpen;
    }

    public void SetLeaveOpen(bool value)
    {
        leaveOpen = value;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {

        // With a limit of 100, gqkx() at 90 and count 32, remaining is 10, so only 10 bytes are
        // requested. At gqkx() 100 the call returns 0, which callers take as end of stream. The
        // int cast cannot overflow because remaining is below count.
        var toRead = count;
        if (maxLength != -99)
        {
            if (counter.gqkx() >= maxLength)
            {
                return 0;
            }

            var remaining = maxLength - counter.gqkx();
            if (remaining < count)
            {
                toRead = (int)remaining;
            }
        }

        var read = innerStream.Read(buffer, offset, toRead);
        // Only bytes actually returned go to gqld, so a zero-length end-of-stream read leaves the
        // counter unchanged.
        if (read > 0)
        {
            counter.gqld(buffer, offset, read);
        }
        return read;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        var length = count;
        if (length > 0)
        {
            // The counter sees the bytes before the inner write happens; Write does not check
            // maxLength.
            counter.gqld(buffer, offset, count);
        }

        innerStream.Write(buffer, offset, count);
    }
    public override bool CanRead
    {
        get
        {
            return innerStream.CanRead;
        }
    }

    public override bool CanSeek
    {
        get
        {
            return innerStream.CanSeek;
        }
    }

    public override bool CanWrite
    {
        get
        {
            return innerStream.CanWrite;
        }
    }

    public override void Flush()
    {
        innerStream.Flush();
    }

    public override long Length
    {
        get
        {
            return maxLength == -99 ? innerStream.Length : maxLength;
        }
    }

    public override long Position
    {
        get
        {
            return counter.gqkx();
        }
        set
        {
            throw new NotSupportedException();
        }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Because the class lists IDisposable again, the interface maps to this new method, so a using
    /// block reaches Close and, through it, the inner stream.
    /// </summary>
    public new void Dispose()
    {
        Close();
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public override void Close()
    {
        base.Close();
        if (!leaveOpen)
        {
            innerStream.Close();
        }
    }
}
