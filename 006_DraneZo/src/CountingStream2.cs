/*
 * Wraps a stream and counts the bytes sent through WriteByteValue and Write, starting from zero.
 */
using System.IO;

internal class CountingStream2 : StreamBase
{
    private int bytesWritten;

    public CountingStream2(Stream stream)
        : base(stream)
    {
        bytesWritten = 0;
    }

    public override void WriteByteValue(int value)
    {
        base.WriteByteValue(value);
        bytesWritten++;
    }

	public virtual void WriteBuffer(byte[] bytes)
    {
        Write(bytes, 0, bytes.Length);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        base.Write(buffer, offset, count);
        bytesWritten += count;
    }

    public override void SyncPosition()
    {
        if (InnerStream is StreamBase inner)
        {
            inner.SyncPosition();
            // Only an inner StreamBase can resync the count; any other inner stream leaves the
            // count as it was.
            bytesWritten = (int)inner.Position;
        }
    }

    public virtual int GetBytesWritten()
    {
        return bytesWritten;
    }
}
