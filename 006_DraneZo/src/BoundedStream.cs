/*
 * Wraps a stream and keeps its own window, from the inner stream's position at construction to its
 * length at that time, along with a separately tracked position. Every read, write, seek, flush
 * and length change is still forwarded to the inner stream unchanged. Position and Length report
 * the inner stream's values, not the tracked ones.
 */
using System.IO;

sealed class BoundedStream : Stream {
    private Stream innerStream;
    private long endPosition;
    private long startPosition;
    private long position;

    public BoundedStream(Stream baseStream) {
        innerStream = baseStream;
        long start = baseStream.Position;
        startPosition = start;
        endPosition = baseStream.Length;
        position = start;
    }

    internal Stream GetInnerStream() {
        return innerStream;
    }

    public override bool CanRead => innerStream.CanRead;
    public override bool CanSeek => innerStream.CanSeek;

    public override bool CanWrite => innerStream.CanWrite;

    public override long Length => innerStream.Length;

    /// <summary>
    /// Size of the window: for example, start 10 and end 50 give 40. Writes and SetLength can move
    /// the end, so this can grow.
    /// </summary>
    internal long WindowLength() {
        return endPosition - startPosition;
    }

    public override long Position {
        get => innerStream.Position;
        set => innerStream.Position = value;
    }

    public override void Flush() {
        innerStream.Flush();
    }

    /// <summary>
    /// Advances the tracked position by at most the bytes left in the window: with end 50, position
    /// 45 and count 10, it advances by 5. The inner read still receives the full count, and its
    /// return value is passed back unchanged.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count) {
        long remaining = endPosition - position;
        if (remaining > count) remaining = count;

        if (remaining > 0L) position = position + remaining;

        return innerStream.Read(buffer, offset, count);
    }

    public override int ReadByte() {
        if (position < endPosition)
        {
            position = position + 1L;
        }

        return innerStream.ReadByte();
    }

    /// <summary>
    /// For each origin, the tracked position moves only when the target is not before the window
    /// start. The inner stream is then sought with the raw offset and origin, and its result is
    /// returned.
    /// </summary>
    public override long Seek(long offset, SeekOrigin origin) {
        switch (origin) {
            case SeekOrigin.Begin: {
                long target = startPosition + (int)offset;
                if (offset >= 0L && target >= startPosition) position = target;

                break;
            }

            case SeekOrigin.Current: {
                long target = position + (int)offset;
                if (position + offset >= startPosition && target >= startPosition) position = target;

                break;
            }

            case SeekOrigin.End: {
                long target = endPosition + (int)offset;
                if (endPosition + offset >= startPosition && target >= startPosition) position = target;

                break;
            }
        }

        return innerStream.Seek(offset, origin);
    }

    /// <summary>
    /// The tracked end is set relative to the window start, while the inner stream takes value as
    /// its absolute length.
    /// </summary>
    public override void SetLength(long value) {
        endPosition = startPosition + (int)value;
        innerStream.SetLength(value);
    }

    /// <summary>
    /// The tracked end grows to cover the written bytes: position 48 with count 4 moves the end
    /// from 50 to 52.
    /// </summary>
    public override void Write(byte[] buffer, int offset, int count) {
        long newPosition = position + count;
        if (newPosition >= 0L) {
            if (newPosition > endPosition) endPosition = newPosition;

            position = newPosition;
        }

        innerStream.Write(buffer, offset, count);
    }

    public override void WriteByte(byte value) {
        if (position >= endPosition) {
            endPosition = position + 1L;
        }

        position++;

        innerStream.WriteByte(value);
    }
}
