/// <summary>
/// Wraps another stream and forwards every read, write, seek, length and flush call to it, while
/// keeping running totals of bytes read and bytes written. Reads add the count the inner stream
/// actually returned, and writes add the requested count. ReduceWrittenCount lets a caller subtract
/// from the written total. It passes the same subtraction down when the inner stream is itself a
/// CountingStream4, so stacked wrappers stay in step.
/// </summary>
internal sealed class CountingStream4 : System.IO.Stream
{

    private System.IO.Stream inner;



    /// <summary>
    /// Bytes passed to Write and WriteAsync, minus any amounts removed through ReduceWrittenCount.
    /// </summary>
    private long writtenCount;



    /// <summary>
    /// Sum of the byte counts the inner stream returned from Read and ReadAsync.
    /// </summary>
    private long readCount;



    public CountingStream4(System.IO.Stream inner)
    {

        this.inner = inner;
    }



    public long GetWrittenCount()
    {
        return writtenCount;
    }

    public void ReduceWrittenCount(long amount)
    {

        // Subtracts before checking. For example, with a total of 10 and an amount of 15, the
        // counter becomes -5, the exception is thrown, and the inner wrapper is left unchanged.
        writtenCount -= amount;



        if (writtenCount < 0L)
        {
            throw new System.InvalidOperationException();
        }



        // Recurses through nested wrappers, so each level drops the same amount.
        if (inner is CountingStream4)
        {
            ((CountingStream4)inner).ReduceWrittenCount(amount);
        }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        int bytesRead = inner.Read(buffer, offset, count);

        // Adds bytesRead rather than count, so a short read adds only what arrived and end of
        // stream (0) adds nothing.
        readCount += bytesRead;



        return bytesRead;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {

        inner.Write(buffer, offset, count);



        // Counted only after the inner write returns, so the total is unchanged if the inner write
        // throws.
        writtenCount += count;
    }

    public override async System.Threading.Tasks.Task<int> ReadAsync(byte[] buffer, int offset, int count, System.Threading.CancellationToken cancellationToken)
    {
        int bytesRead = await inner.ReadAsync(buffer, offset, count, cancellationToken).ConfigureAwait(false);



        readCount = readCount + bytesRead;



        return bytesRead;
    }

    public override System.Threading.Tasks.Task WriteAsync(byte[] buffer, int offset, int count, System.Threading.CancellationToken cancellationToken)
    {
        // Counted before the inner write starts, so the total already includes these bytes if the
        // task later fails or is cancelled.
        writtenCount += count;

        return inner.WriteAsync(buffer, offset, count, cancellationToken);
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
            // Setting Position becomes an absolute seek from the start of the inner stream.
            inner.Seek(value, System.IO.SeekOrigin.Begin);
        }
    }

    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
        return inner.Seek(offset, origin);
    }

    public override void SetLength(long value)
    {
        inner.SetLength(value);
    }
}
