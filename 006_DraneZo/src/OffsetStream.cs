/*
 * Wraps a stream and forwards every read, write, seek and length call to it, while keeping its own
 * window bookkeeping. The window's start is fixed at the inner stream's position when wrapped, its
 * end starts at the inner length, and a current position moves within it. Reads and writes move
 * the current position, writes past the end grow the window, and seeks move it relative to the
 * start, current position or end. Position and Length still report the inner stream, while
 * GetWindowLength reports end minus start.
 */
using System.IO;

internal sealed class OffsetStream : Stream
{
    private Stream innerStream;
    private long endPosition;

    private long startPosition;

    private long currentPosition;

    public OffsetStream(Stream stream)
    {
        long _pos;

        innerStream = stream;
        _pos = stream.Position;
        startPosition = _pos;
        // The window end is read once here; later growth is seen only through Write, WriteByte or
        // SetLength on this wrapper.
        endPosition = stream.Length;
        currentPosition = _pos;
    }

    internal Stream GetInnerStream()
    {
        Stream result;

        result = innerStream;
        return result;
    }

    public override bool CanRead
    {
        get
        {
            bool result;

            result = innerStream.CanRead;
            return result;
        }
    }

    public override bool CanSeek
    {
        get
        {
            bool result;

            result = innerStream.CanSeek;
            return result;
        }
    }

    public override bool CanWrite
    {
        get
        {
            bool result;

            result = innerStream.CanWrite;
            return result;
        }
    }

    public override long Length
    {
        get
        {
            long result;

            result = innerStream.Length;
            return result;
        }
    }

    internal long GetWindowLength()
    {
        long result;

        result = endPosition - startPosition;
        return result;
    }

    public override long Position
    {
        get
        {
            long result;

            result = innerStream.Position;
            return result;
        }
        set
        {
            innerStream.Position = value;
        }
    }

    public override void Flush()
    {
        innerStream.Flush();
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        long _num;
        int result;

        // The current position advances by the requested count clamped to what remains before the
        // end. For example, start 10, end 100, current 95 and count 16 advance it by 5 to 100,
        // while the inner read still receives the full count.
        _num = endPosition - currentPosition;
        bool flag = _num > count;
        if (flag)
        {
            _num = count;
        }
        flag = _num > 0L;
        if (flag)
        {
            currentPosition += _num;
        }
        result = innerStream.Read(buffer, offset, count);
        return result;
    }

    public override int ReadByte()
    {
        // At or past the end, ReadByte leaves the current position unchanged but still reads from
        // the inner stream.
        bool flag = currentPosition < endPosition;
        if (flag)
        {
            currentPosition += 1L;
        }
        return innerStream.ReadByte();
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        switch (origin)
        {
        case SeekOrigin.Begin:
            {
                // Offsets are cast to int before being added, and a negative Begin offset leaves
                // the current position untouched; for example, start 10 and offset 5 give 15.
                long num = startPosition + (int)offset;
                bool flag = offset >= 0L;
                if (flag)
                {
                    flag = num >= startPosition;
                    if (flag)
                    {
                        currentPosition = num;
                    }
                }
                break;
            }
        case SeekOrigin.Current:
            {
                long num2 = currentPosition + (int)offset;
                bool flag = currentPosition + offset >= startPosition;
                if (flag)
                {
                    flag = num2 >= startPosition;
                    if (flag)
                    {
                        currentPosition = num2;
                    }
                }
                break;
            }
        case SeekOrigin.End:
            {
                long num3 = endPosition + (int)offset;
                bool flag = endPosition + offset >= startPosition && num3 >= startPosition;
                if (flag)
                {
                    currentPosition = num3;
                }
                break;
            }
        }
        // The original offset and origin are passed on, so the returned value is the inner
        // stream's position, not the window's.
        return innerStream.Seek(offset, origin);
    }

    public override void SetLength(long value)
    {
        endPosition = startPosition + (int)value;
        innerStream.SetLength(value);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        // A write that ends past the current end extends the window; for example, current 98, end
        // 100 and count 5 set both to 103.
        long num = currentPosition + count;
        bool flag = num >= 0L;
        if (flag)
        {
            flag = num > endPosition;
            if (flag)
            {
                endPosition = num;
            }
            currentPosition = num;
        }
        innerStream.Write(buffer, offset, count);
    }

    public override void WriteByte(byte value)
    {
        bool flag = currentPosition >= endPosition;
        if (flag)
        {
            endPosition = currentPosition + 1L;
        }
        currentPosition += 1L;
        innerStream.WriteByte(value);
    }
}
