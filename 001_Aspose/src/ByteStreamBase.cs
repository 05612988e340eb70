/*
 * Abstract byte stream contract where subclasses supply reading, writing, seeking and length
 * control, and disposal goes through Close.
 */
using System;

internal abstract partial class ByteStreamBase : IDisposable
{
    public abstract bool CanRead();

    public abstract bool CanWrite();

    public abstract bool CanSeek();

    public abstract long GetLength();

    public abstract long GetPosition();

    public abstract void SetPosition(long position);

    public abstract void Flush();

    public abstract long SeekFrom(long offset, int origin);

    public abstract void SetLength(long length);

    public abstract int ReadBytes(byte[] buffer, int offset, int count);

    public abstract void WriteBytes(byte[] buffer, int offset, int count);

    /// <summary>
    /// Dispose only calls Close, so a using block closes the stream when it ends.
    /// </summary>
    public void Dispose()
    {
        Close();
    }
}
