/*
 * Wraps a byte array or a stream as a read-only StreamWrapper: reads go straight to the inner
 * stream, CanRead is true and CanWrite is false.
 */
using System.IO;

internal sealed class ReadOnlyMemoryStream : StreamWrapper
{
    public ReadOnlyMemoryStream(byte[] buffer) : this(new MemoryStream(buffer))
    {
    }

    public ReadOnlyMemoryStream(Stream stream) : base(stream)
    {
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        return inner.Read(buffer, offset, count);
    }

    public override bool CanRead
    {
        get { return true; }
    }

    public override bool CanWrite
    {
        get { return false; }
    }
}
