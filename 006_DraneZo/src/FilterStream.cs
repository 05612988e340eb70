/*
 * Write-only pass-through stream: Write forwards byte arrays to the inner stream, and Length and
 * the Position getter read from it. Every read, seek, length change, position set or single-byte
 * write throws InvalidOperationException. Flush and Close are empty, so flushing, closing or
 * disposing this wrapper leaves the inner stream as it is, and its owner must flush and close it.
 */
using System;
using System.IO;

internal class FilterStream : Stream
{
    protected readonly Stream innerStream;

    internal FilterStream(Stream innerStream)
    {
        this.innerStream = innerStream;
    }

    public override void Flush()
    {
    }

    public override void Close()
    {
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new InvalidOperationException();
    }

    public override void SetLength(long value)
    {
        throw new InvalidOperationException();
    }

    public override int ReadByte()
    {
        throw new InvalidOperationException();
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Throws, so only the array form of Write reaches the inner stream.
    /// </summary>
    public override void WriteByte(byte value)
    {
        throw new InvalidOperationException();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        innerStream.Write(buffer, offset, count);
    }

    public override bool CanRead
    {
        get { return false; }
    }

    public override bool CanSeek
    {
        get { return false; }
    }

    public override bool CanWrite
    {
        get { return true; }
    }

    public override long Length
    {
        get { return innerStream.Length; }
    }

    public override long Position
    {
        get { return innerStream.Position; }
        set { throw new InvalidOperationException(); }
    }
}
