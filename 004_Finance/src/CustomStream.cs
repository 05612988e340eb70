/*
 * Abstract stream base that leaves seeking, positioning and truncation to subclasses. Close and
 * Dispose both end in Dispose2(true) and suppress finalization. Single-byte reads and writes go
 * through Read and Write with a one-byte buffer.
 */
using System;

internal abstract partial class CustomStream : IDisposable
{
    public abstract bool CanSeek();

    public abstract void SetPosition(long position);

    public abstract long Seek2(long offset, int origin);

    public abstract void Truncate(long length);

    protected CustomStream()
    {
    }

    public virtual void Close()
    {
        Dispose2(true);
        GC.SuppressFinalize(this);
    }

    public void Dispose()
    {
        Close();
    }

    protected virtual void Dispose2(bool disposing)
    {
    }

    public virtual int ReadByte()
    {
        byte[] buffer = new byte[1];
        // A zero-byte read signals end of stream and is reported as -1; otherwise the byte is
        // returned as 0–255.
        if (Read(buffer, 0, 1) == 0)
        {
            return -1;
        }
        return buffer[0];
    }

    public virtual void WriteByte(byte value)
    {
        byte[] buffer = new byte[1];
        buffer[0] = value;
        Write(buffer, 0, 1);
    }
}
