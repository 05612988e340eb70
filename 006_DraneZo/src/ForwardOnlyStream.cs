/// <summary>
/// Wraps a stream so callers can only write forward through it. Write passes straight to the inner
/// stream. Reads, seeking, SetLength, setting Position and WriteByte all throw
/// InvalidOperationException. Length and Position report the inner stream's values.
/// </summary>
internal class ForwardOnlyStream : System.IO.Stream
{
    protected readonly System.IO.Stream innerStream;

    internal ForwardOnlyStream(System.IO.Stream stream)
    {
        innerStream = stream;
    }

    /// <summary>
    /// Flush and Close do nothing, so closing the wrapper leaves the inner stream open and
    /// unflushed, and its owner must handle that.
    /// </summary>
    public override void Flush()
    {
    }

    public override void Close()
    {
    }

    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
        throw new System.InvalidOperationException();
    }

    public override void SetLength(long value)
    {
        throw new System.InvalidOperationException();
    }

    public override int ReadByte()
    {
        throw new System.InvalidOperationException();
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        throw new System.InvalidOperationException();
    }

    /// <summary>
    /// CanWrite is true, but single-byte writes still throw, so writers must use the array
    /// overload.
    /// </summary>
    public override void WriteByte(byte value)
    {
        throw new System.InvalidOperationException();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        innerStream.Write(buffer, offset, count);
    }

    public override bool CanRead
    {
        get
        {
            return false;
        }
    }

    public override bool CanSeek
    {
        get
        {
            return false;
        }
    }

    public override bool CanWrite
    {
        get
        {
            return true;
        }
    }

    public override long Length
    {
        get
        {
            return innerStream.Length;
        }
    }

    public override long Position
    {
        get
        {
            return innerStream.Position;
        }

        set
        {
            throw new System.InvalidOperationException();
        }
    }
}
