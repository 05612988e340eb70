/*
 * Abstract stream that forwards seeking, length, position, SetLength and Flush to an inner stream,
 * while Read and Write throw NotSupportedException. Disposing the wrapper closes and disposes the
 * inner stream, so the wrapper owns it.
 */
using System;
using System.IO;

internal abstract class StreamWrapper : Stream
{
    /// <summary>
    /// Protected so that subclasses can replace or use the wrapped stream directly.
    /// </summary>
    protected Stream innerStream;

    protected StreamWrapper(Stream innerStream)
    {
        this.innerStream = innerStream;
    }

    public override void Flush()
    {
        innerStream.Flush();
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        return innerStream.Seek(offset, origin);
    }

    public override void SetLength(long value)
    {
        innerStream.SetLength(value);
    }

    public override bool CanSeek
    {
        get { return innerStream.CanSeek; }
    }

    public override long Length
    {
        get { return innerStream.Length; }
    }

    public override long Position
    {
        get { return innerStream.Position; }
        set { innerStream.Position = value; }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        throw new NotSupportedException();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        throw new NotSupportedException();
    }

    protected override void Dispose(bool disposing)
    {
        // When disposing is false, the inner stream is left untouched.
        if (!disposing)
        {
            return;
        }
        innerStream.Close();
        innerStream.Dispose();
    }
}
