using System;

/// <summary>
/// Base class for byte streams.
/// </summary>
internal abstract partial class ByteStream : IDisposable
{
    /// <summary>
    /// Gets a value indicating whether the stream can be read.
    /// </summary>
    /// <returns>True if can read, false if not.</returns>
    public abstract bool CanRead();

    /// <summary>
    /// Sets the length of the stream.
    /// </summary>
    /// <param name="value">The new length.</param>
    public abstract void SetLength2(long value);

    /// <summary>
    /// Seek the specified offset and origin.
    /// </summary>
    /// <returns>The new position.</returns>
    /// <param name="offset">Offset.</param>
    /// <param name="origin">Origin.</param>
    public abstract long Seek2(long offset, int origin);

    /// <summary>
    /// Sets the position in the stream.
    /// </summary>
    /// <param name="position">The new position.</param>
    public abstract void SetPosition(long position);

    /// <summary>
    /// Initializes a new instance of the <see cref="ByteStream"/> class.
    /// </summary>
    protected ByteStream()
    {
    }

    /// <summary>
    /// Close this stream.
    /// </summary>
    public virtual void Close()
    {
        // Dispose2 runs before finalization is suppressed, so if Dispose2 throws, the finalizer
        // stays registered.
        Dispose2(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Releases all resource used by the <see cref="ByteStream"/> object.
    /// </summary>
    /// <remarks>
    /// Call <see cref="Dispose()"/> when you are finished using the <see cref="ByteStream"/>. The
    /// <see cref="Dispose()"/> method leaves the <see cref="ByteStream"/> in an unusable state. After calling
    /// <see cref="Dispose()"/>, you must release all references to the <see cref="ByteStream"/> so the garbage collector
    /// can reclaim the memory that the <see cref="ByteStream"/> was occupying.
    /// </remarks>
    public void Dispose()
    {
        // Dispose and Close share one path, so subclasses override Dispose2 rather than either of
        // these.
        Close();
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
    protected virtual void Dispose2(bool disposing)
    {
    }

    /// <summary>
    /// Reads a single byte from the stream.
    /// </summary>
    /// <returns>-1 if cannot get any byte from stream; otherwise, the byte value.</returns>
    public virtual int ReadByte()
    {
        var buffer = new byte[1];
        // A zero-byte read is taken as end of stream; -1 keeps the end marker apart from every
        // byte value from 0 to 255.
        if (this.Read(buffer, 0, 1) == 0)
        {
            return -1;
        }

        return buffer[0];
    }

    /// <summary>
    /// Writes the byte value .
    /// </summary>
    /// <param name="value">The byte value to be written.</param>
    public virtual void WriteByte(byte value)
    {
        // Every call allocates a one-byte array, so byte-at-a-time loops pay for one array per
        // byte.
        var buffer = new byte[1];
        buffer[0] = value;
        this.Write(buffer, 0, 1);
    }
}
