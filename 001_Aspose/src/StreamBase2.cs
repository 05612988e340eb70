/*
 * Abstract base that holds a non-null Stream until it is disposed. Subclasses supply
 * ReleaseStream, the write methods and OpenStream.
 */
using System;
using System.Diagnostics;
using System.IO;

abstract class StreamBase2 : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Stream stream;

    protected abstract void ReleaseStream();

    public abstract void WriteDrawing(WritableContent content);
    public abstract void WriteText(BinaryObject value);

    public abstract Stream OpenStream();

    protected StreamBase2(Stream c)
    {
        stream = c ?? throw new ArgumentNullException(StringTable.xjd(-301978121));
    }

    /// <summary>
    /// This throws once disposal has cleared the stream.
    /// </summary>
    protected Stream GetStream()
    { return stream ?? throw new InvalidOperationException(); }

    public void Dispose()
    {
        DisposeManaged(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// ReleaseStream runs once, because the stream is nulled afterwards and a second Dispose does
    /// nothing.
    /// </summary>
    protected virtual void DisposeManaged(bool c)
    {
        if (c && stream != null)
        {
            ReleaseStream();
            stream = null;
        }
    }

    /// <summary>
    /// Copies bit 32 of e into c: c = 5 with e = 32 gives 37, and c = 37 with e = 0 gives 5.
    /// </summary>
    internal static int SetFlag(int c, int e)
    {
        if ((e & 32) != 0)
        {
            return c | 32;
        }
        return c & ~32;
    }
}
