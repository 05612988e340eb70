/*
 * Provides a growable in-memory stream that stores its bytes in a list of separate MemoryStream
 * segments, each up to segmentSize bytes long, rather than in the base MemoryStream, which is
 * created empty. This class tracks the logical position and length. Before each read or write,
 * SelectSegment turns the position into a segment index plus an offset inside that segment. Read
 * and Write then walk forward across segment boundaries, SetLength zero-fills any growth, and
 * ToArray joins the segments back into one array.
 */
using System;
using System.IO;
using System.Collections.Generic;

internal sealed class ChunkedMemoryStream : MemoryStream
{
    private long position;
    private int segmentIndex;
    private long length;
    private bool disposed;
    private readonly int segmentSize = int.MaxValue;
    private readonly List<MemoryStream> segments = new List<MemoryStream>();

    internal ChunkedMemoryStream(int segment) : base(0)
    {
        segmentSize = segment;
        segments.Add(CreateSegment());
    }

    private MemoryStream CreateSegment()
    {
        // Initial capacity is capped at 256 bytes so that a large segmentSize does not reserve its
        // full size up front; the segment grows as data is written to it.
        return new MemoryStream(Math.Min(segmentSize, 256));
    }

    public override bool CanRead
    {
        get => true;
    }
    public override bool CanWrite
    {
        get => true;
    }
    public override long Position
    {
        get
        {
            EnsureNotDisposed();
            return position;
        }
        set
        {
            EnsureNotDisposed();
            if (value < 0)
                throw new IOException("Position cannot be negative");

            // Positions stay within the Int32 range. Seek also goes through this setter, so it
            // gets the same checks.
            if (value > int.MaxValue)
                throw new ArgumentOutOfRangeException("Position cannot be greater than Int32.MaxValue");

            position = value;
        }
    }
    public override long Length
    {
        get => length;
    }

    public override void SetLength(long value)
    {
        if (value < 0 || value > int.MaxValue)
            throw new ArgumentOutOfRangeException("Position cannot be greater than Int32.MaxValue");

        // Number of 'segments' to be added.
        long segDelta = value - length;
        // Length changes first, and a shrink never touches the segments. Their bytes remain, but
        // Read and ReadByte stop at length, and a position past the new end is pulled back to it.
        length = value;

        // Shrinking Stream?
        if (segDelta <= 0)
        {
            // 'Position' adjustment is required only if Stream is shrinked.
            if (length < position)
                Position = length;
            return;
        }

        // Increasing size of 'MemoryStreamCapacitor'; the new range reads as zeros. Segments are
        // appended as needed, and each covered segment is cut to the old end and then extended.
        long start = length - segDelta;
        // Example with segmentSize 4, old length 3 and new length 10: segment 0 goes to 3 and then
        // 4, segment 1 goes from 0 to 4, and segment 2 goes from 0 to 2, which leaves start at 10
        // and ends the loop.
        while (start < length)
        {
            int index = (int)(start / segmentSize);
            while (segments.Count <= index)
                segments.Add(CreateSegment());
            MemoryStream seg = segments[index];
            int end = (int)Math.Min(segmentSize, length - (long)index * segmentSize);
            seg.SetLength(start - (long)index * segmentSize);
            seg.SetLength(end);
            start = (long)index * segmentSize + end;
        }
    }

    public override bool CanSeek
    {
        get => true;
    }
    public override long Seek(long offset, SeekOrigin loc)
    {
        // Every origin resolves to an absolute offset set through Position, so negative or
        // too-large targets throw; an unrecognized origin leaves the position unchanged.
        switch (loc)
        {
            case SeekOrigin.Begin:
                Position = offset;
                break;
            case SeekOrigin.End:
                Position = length + offset;
                break;
            case SeekOrigin.Current:
                Position = Position + offset;
                break;
        }
        return Position;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        EnsureNotDisposed();
        if (buffer == null)
            throw new ArgumentNullException("Buffer is null.");
        if (offset < 0 || count < 0)
            throw new ArgumentOutOfRangeException((offset < 0 ? "offset" : "count") + "is negative.");
        if (offset + count > buffer.Length)
            throw new ArgumentException("Buffer capacity is not enough to read specified byte count starting from specified offset.");

        if (position >= length)
            return 0;
        count = (int)Math.Min(count, length - position);

        SelectSegment();
        int res = 0;
        int nCount = count;
        int nOffset = offset;
        while (true)
        {
            res += segments[segmentIndex].Read(buffer, nOffset, nCount);

            // The loop also stops at the last segment, so fewer than count bytes can come back if
            // that segment runs short.
            if (res == count || segmentIndex == segments.Count - 1)
                break;

            nOffset = offset + res;
            nCount = count - res;

            MoveToNextSegment();
        }
        position += res;
        return res;
    }
    public override int ReadByte()
    {
        EnsureNotDisposed();
        if (position >= length)
            return -1;

        SelectSegment();
        int b = segments[segmentIndex].ReadByte();
        ++position;

        return b;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        EnsureNotDisposed();
        if (buffer == null)
            throw new ArgumentNullException("Buffer is null.");
        if (offset < 0 || count < 0)
            throw new ArgumentOutOfRangeException((offset < 0 ? "offset" : "count") + "is negative.");
        if (offset + count > buffer.Length)
            throw new ArgumentException("Buffer capacity is not enough to read specified byte count starting from specified offset.");

        // Writing past the end first zero-fills the gap through SetLength.
        if (position > length)
            SetLength(position);

        SelectSegment();
        int nBytes = 0;
        int nCount = count;
        int nOffset = offset;
        while (true)
        {
            // Each pass writes only what fits in the current segment. With segmentSize 4, position
            // 6 and count 5, segment 1 takes 2 bytes at offset 2 and segment 2 takes the remaining
            // 3.
            nCount = (int)Math.Min(segmentSize - segments[segmentIndex].Position, count - nBytes);
            segments[segmentIndex].Write(buffer, nOffset, nCount);
            nBytes += nCount;

            if (nBytes == count)
                break;

            nOffset = offset + nBytes;
            MoveToNextSegment();
        }

        position += count;
        length = Math.Max(position, length);
    }

    public override void Flush()
    {
    }

    public override byte[] ToArray()
    {
        byte[] res = new byte[Length];

        long pos = Position;
        long i = 0;

        foreach (MemoryStream ms in segments)
        {
            if (i >= res.Length)
                break;
            // Segment k starts at k * segmentSize in the result, so i advances by segmentSize, and
            // n keeps each copy inside the array.
            long n = Math.Min(ms.Length, res.Length - i);
            Array.Copy(ms.ToArray(), 0, res, i, n);
            i += segmentSize;
        }
        Position = pos;

        return res;
    }

    private void MoveToNextSegment()
    {
        // Segments are created on demand, so stepping past the last one appends an empty segment
        // and starts it at offset 0.
        if (segmentIndex + 1 >= segments.Count)
            segments.Add(CreateSegment());

        ++segmentIndex;
        segments[segmentIndex].Position = 0;
    }
    private void SelectSegment()
    {
        long pos = position;
        segmentIndex = 0;
        // Repeated subtraction finds the segment index and leaves the offset within that segment
        // in pos. Each step goes through MoveToNextSegment, so every segment up to the position
        // exists afterward.
        while (pos - segmentSize >= 0)
        {
            pos -= segmentSize;
            MoveToNextSegment();
        }
        segments[segmentIndex].Position = pos;
    }
    private void EnsureNotDisposed()
    {
        if (disposed)
            throw new ObjectDisposedException("MemoryStreamCapacitor");
    }

    protected override void Dispose(bool disposing)
    {
        // A repeated Dispose returns at once; after the first call, members that call
        // EnsureNotDisposed throw ObjectDisposedException.
        if (disposed)
            return;

        foreach (MemoryStream item in segments)
        {
            item.Dispose();
        }

        segments.Clear();
        base.Dispose(disposing);
        disposed = true;
    }
}
