/*
 * Abstract stream base that forwards seeking, length, position, flush and SetLength to an inner
 * stream. Read and Write throw NotSupportedException, so subclasses must override them to move
 * data. CanRead and CanWrite remain abstract, as Stream declares them. Disposing the wrapper
 * closes and disposes the inner stream, so the wrapper owns it.
 */
using System;
using System.IO;

internal abstract class StreamWrapper : Stream
{
    protected Stream innerStream;

    protected StreamWrapper(Stream stream)
    {
        innerStream = stream;
    }

    /// <summary>
    /// Reads straight from the inner stream, so it works even though this wrapper's own Read
    /// throws.
    /// </summary>
    public byte[] GetBytes()
    {
        return FileTypeMap.ToByteArray(innerStream);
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

    public override bool CanSeek => innerStream.CanSeek;

    public override long Length => innerStream.Length;

    public override long Position
    {
        get => innerStream.Position;
        set => innerStream.Position = value;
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
