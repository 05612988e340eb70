/*
 * Forward-only stream wrapper that caps how many bytes can be read from an inner stream. Every
 * byte read or written passes through a ReadTracker, whose Getstring value serves as Position.
 * Seeking and length changes are refused, and closing the wrapper closes the inner stream unless
 * leaveOpen is set.
 */
using System.IO;
using System;

internal sealed class LimitedStream : Stream, IDisposable
{
    /// <summary>
    /// Sentinel meaning no cap: reads pass straight through, and Length comes from the inner
    /// stream.
    /// </summary>
    static readonly long undefined = -99;
    internal Stream BaseStream;
    readonly long length = undefined;
    readonly ReadTracker rubberStream;
    bool leaveOpen;

    private LimitedStream(bool leaveOpen, long length, Stream stream, ReadTracker rubberStream)
    {
        BaseStream = stream;
        // A missing tracker is replaced by a new one, so the tracker is never null.
        this.rubberStream = rubberStream ?? new ReadTracker();
        this.length = length;
        this.leaveOpen = leaveOpen;
    }

    public long GetTrackedPosition()
    {
        return rubberStream.Getstring();
    }
    public int GetTrackedCount()
    {
        return rubberStream.GetReadStrip();
    }

    public bool GetLeaveOpen()
    {
        return leaveOpen;
    }

    public void SetLeaveOpen(bool leaveOpen)
    {
        this.leaveOpen = leaveOpen;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        int correctedCount = count;
        if (length != undefined)
        {
            if (rubberStream.Getstring() >= length)
            {
                return 0;
            }

            // Clamps the request to what is left. With a cap of 100, 90 already tracked and a
            // request for 20, only 10 bytes are asked for.
            long remaining = length - rubberStream.Getstring();
            if (remaining < count)
            {
                correctedCount = (int)remaining;
            }
        }

        int readCount = BaseStream.Read(buffer, offset, correctedCount);
        if (readCount > 0)
        {
            // Only the bytes actually returned are handed to the tracker.
            rubberStream.WriteBuffer(buffer, offset, readCount);
        }

        return readCount;
    }
    public override void Write(byte[] buffer, int offset, int count)
    {
        if (count > 0)
        {
            rubberStream.WriteBuffer(buffer, offset, count);
        }

        BaseStream.Write(buffer, offset, count);
    }
    public override bool CanRead => BaseStream.CanRead;
    public override bool CanSeek => false;
    public override bool CanWrite => BaseStream.CanWrite;
    public override void Flush()
    {
        BaseStream.Flush();
    }
    public override long Length
    {
        get
        {
            if (length == undefined)
            {
                return BaseStream.Length;
            }

            return length;
        }
    }
    public override long Position
    {
        get
        {
            return rubberStream.Getstring();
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

    void IDisposable.Dispose()
    {
        Close();
    }
    public override void Close()
    {
        // The wrapper is closed first, and the inner stream is closed afterwards only when
        // leaveOpen is false.
        base.Close();
        if (!leaveOpen)
        {
            BaseStream.Close();
        }
    }
}
