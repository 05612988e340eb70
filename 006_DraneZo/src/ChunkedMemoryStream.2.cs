using System;
using System.IO;

/// <summary>
/// Memory stream which keeps the contents in several internal memory streams. Container memory streams are not or rarely reallocated.
/// </summary>
internal sealed class ChunkedMemoryStream : System.IO.MemoryStream
{
    /// <summary>
    /// Reports the length tracked across all chunks; the base MemoryStream is created with capacity
    /// 0 and never holds data.
    /// </summary>
    public override long Length
    {
        get { return length; }
    }


    /// <summary>
    /// Replaced in the constructor. Chunk i holds bytes from i * chunkSize up to (i + 1) *
    /// chunkSize.
    /// </summary>
    private readonly int chunkSize = Int32.MaxValue;
    private readonly System.Collections.Generic.List<MemoryStream> chunks = new System.Collections.Generic.List<MemoryStream>();


    // Current partial stream and position in it
    private long position;
    private int chunkIndex;

    // Total length
    private long length;


    // State of this stream
    private bool disposed = false;


    /// <summary>
    /// Creates stream with specified size of a single partial memory stream.
    /// </summary>
    internal ChunkedMemoryStream(int size)
        : base(0)
    {
        chunkSize = size;
        // At least one chunk always exists, so chunks[0] in SeekChunk is valid.
        chunks.Add(CreateChunk());
    }

    /// <summary>
    /// Allocates a new container stream
    /// </summary>
    private MemoryStream CreateChunk()
    {
        // A chunk starts with at most 256 bytes and grows as it is written. For example, size 4096
        // gives capacity 256 and size 100 gives 100.
        return new MemoryStream(Math.Min(chunkSize, 0x100));
    }

    public override bool CanRead { get { return true; } }
    public override bool CanWrite { get { return true; } }

    public override long Position
    {
        get
        {
            CheckDisposed();
            return position;
        }
        set
        {
            CheckDisposed();
            if (value < 0)
                throw new IOException(StringTable.GetString(-1036874313));
            if (value > Int32.MaxValue)
                throw new ArgumentOutOfRangeException(StringTable.GetString(-1036874638));
            position = value;
        }
    }

    public override void SetLength(long value)
    {
        if (0 > value || value > int.MaxValue)
            throw new ArgumentOutOfRangeException(StringTable.GetString(-1036874638));


        // Grow/shrink
        long delta = value - length;
        length = value;
        // Shrinking only lowers length and pulls position back; bytes past the new length stay in
        // the chunks.
        if (delta <= 0)
        {
            // Stream was shrinked
            if (length < position)
                Position = length;
            return;
        }


        // Grow stream until specified length; the new range reads as zeros.
        long start = length - delta;
        int size = chunkSize;
        while (start < length)
        {
            // Chunks are appended as needed and each covered chunk is cut to the old end and then
            // extended, which zero-fills it.
            int index = (int)(start / size);
            while (chunks.Count <= index)
                chunks.Add(CreateChunk());
            MemoryStream chunk = chunks[index];
            int end = (int)Math.Min(size, length - (long)index * size);
            chunk.SetLength(start - (long)index * size);
            chunk.SetLength(end);
            start = (long)index * size + end;
        }
    }

    public override bool CanSeek { get { return true; } }

    public override long Seek(long offset, SeekOrigin origin)
    {
        switch (origin)
        {
            case SeekOrigin.Begin:
                Position = offset; break;
            case SeekOrigin.End:
                Position = length + offset; break;
            case SeekOrigin.Current:
                Position = Position + offset; break;
        }
        return Position;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        CheckDisposed();

        if (buffer == null) throw new ArgumentNullException(StringTable.GetString(-1036874723));
        if (offset < 0 || count < 0)
            throw new ArgumentOutOfRangeException(((offset < 0) ? StringTable.GetString(-1036907540) : StringTable.GetString(-1036874692)) + StringTable.GetString(-1036874552));

        if (offset + count > buffer.Length)
            throw new ArgumentException(StringTable.GetString(-1036874523));


        // Find container stream
        if (position >= length)
            return 0;
        count = (int)Math.Min(count, length - position);
        // The chunk is recomputed from position on every call, so the chunkIndex left by earlier
        // calls never matters.
        SeekChunk();


        // Read data from container stream
        int read = 0;
        int toRead = (count);
        int index = (offset);
        while (true)
        {
            read += chunks[chunkIndex].Read(buffer, index, toRead);
            // Stops when count is met or the last chunk is used up; a short read is returned as
            // is.
            if (read == count || chunkIndex == chunks.Count - 1)
                break;

            // Read partially.
            // Prepare recursion
            index = offset + read;
            toRead = count - read;
            // NextChunk rewinds the next chunk to 0, so reading goes on from its start.
            NextChunk();
        }
        position += read;
        return read;
    }

    public override int ReadByte()
    {
        CheckDisposed();

        // Check position
        if (position >= length)
            return -1;
        SeekChunk();


        // Do actual reading
        int result = chunks[chunkIndex].ReadByte();


        position += 1;
        return result;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        CheckDisposed();

        // Check arguments
        if (buffer == null) throw new ArgumentNullException(StringTable.GetString(-1036874723));
        if (offset < 0 || count < 0)
            throw new ArgumentOutOfRangeException(((offset < 0) ? StringTable.GetString(-1036907540) : StringTable.GetString(-1036874692)) + StringTable.GetString(-1036874552));


        if (offset + count > buffer.Length)
            throw new ArgumentException(StringTable.GetString(-1036874523));


        // If current position is outside current length
        // then set length as current position
        if (position > length)
            SetLength(position);


        // Find position
        SeekChunk();


        // Write
        int written = 0;
        int toWrite = count;
        int index = (offset);
        while (true)
        {
            // Each pass writes no further than the chunk boundary. With chunkSize 4096, chunk
            // position 4000 and count 300, it writes 96 bytes here and 204 in the next chunk.
            toWrite = (int)Math.Min(chunkSize - chunks[chunkIndex].Position, count - written);
            chunks[chunkIndex].Write(buffer, index, toWrite);

            written += toWrite;
            if (written == count)
                break;

            // Write partially.
            // Prepare recursion
            index = offset + written;
            NextChunk();
        }
        position += count;
        // A write never lowers length.
        length = Math.Max(position, length);
    }

    public override void Flush()
    {
    }

    public override byte[] ToArray()
    {
        byte[] result = new byte[Length];
        // Chunks are copied in list order; position is saved and restored around the copy.
        long savedPosition = Position;
        long target = 0L;
        foreach (MemoryStream chunk in chunks)
        {
            long copy = Math.Min(chunk.Length, Length - target);
            if (copy > 0)
                Array.Copy(chunk.ToArray(), 0L, result, target, copy);
            target += chunkSize;
        }
        Position = savedPosition;
        return result;
    }

    // Moves to the next MemoryStream
    private void NextChunk()
    {
        // Create next memory stream if necessary
        if (chunkIndex + 1 >= chunks.Count)
            chunks.Add(CreateChunk());

        chunkIndex++;
        // Entering a chunk always starts at its offset 0.
        chunks[chunkIndex].Position = 0L;
    }

    // Looks for MemoryStream for specified address.
    private void SeekChunk()
    {
        long address = position;
        chunkIndex = 0;
        // Walks whole chunks from the start. With chunkSize 4096 and position 9000, it steps twice
        // and ends in chunk 2 at offset 808.
        while (address - chunkSize >= 0)
        {
            address -= chunkSize;
            NextChunk();
        }
        chunks[chunkIndex].Position = address;
    }

    // Throws an exception if this stream was disposed
    private void CheckDisposed()
    {
        if (disposed)
            throw new ObjectDisposedException(StringTable.GetString(-1036874580));
    }

    protected override void Dispose(bool disposing)
    {
        // Disposing twice does nothing; the chunks are released before the base stream.
        if (disposed)
            return;

        foreach (MemoryStream chunk in chunks)
            chunk.Dispose();

        chunks.Clear();

        base.Dispose(disposing);
        disposed = true;
    }
}
