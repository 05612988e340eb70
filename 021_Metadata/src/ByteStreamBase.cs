using System;

/// <summary>
/// Represents an object that allows for .NET-oriented I/O process.
/// </summary>
internal abstract partial class ByteStreamBase : IDisposable
{
    /// <summary>
    /// Gets a value indicating whether the stream supports reading.
    /// </summary>
    /// <returns>Whether the stream supports reading.</returns>
    public abstract bool CanRead();

    /// <summary>
    /// Sets the length of the current stream.
    /// </summary>
    /// <param name="value">The desired length of the current stream in bytes.</param>
    public abstract void SetLength(long value);

    /// <summary>
    /// Sets the position within the current stream.
    /// </summary>
    /// <param name="offset">A byte offset relative to the origin parameter.</param>
    /// <param name="origin">A value of type System.IO.SeekOrigin indicating the reference
    /// point used to obtain the new position.</param>
    /// <returns>position</returns>
    public abstract long Seek2(long offset, int origin);

    /// <summary>
    /// Sets the position within the current stream.
    /// </summary>
    /// <param name="position">position</param>
    public abstract void SetPosition(long position);

    /// <summary>
    /// Releases the resources used by the Component.
    /// </summary>
    public virtual void Close()
    {
        // execute dispose
        this.Dispose2(true);

        // prevent finalize actions
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Performs .NET object disposal.
    /// </summary>
    public void Dispose()
    {
        // execute dispose
        this.Close();
    }

    /// <summary>
    /// Releases the unmanaged resources.
    /// </summary>
    /// <param name="disposing">whether it is disposing?</param>
    protected virtual void Dispose2(bool disposing)
    {
    }

    /// <summary>
    /// Reads a byte from the stream and advances the position within the stream
    /// by one byte, or returns -1 if at the end of the stream.
    /// </summary>
    /// <returns>The unsigned byte cast to an Int32, or -1 if at the end of the stream.</returns>
    public virtual int ReadByte()
    {
        // create buffer
        byte[] data = new byte[1];

        // read 1 byte
        if (this.Read(data, 0, 1) == 0)
        {
            // end of stream
            return -1;
        }

        // The byte widens to an int in the range 0 to 255, so it can never be confused with the -1
        // end-of-stream value.
        return data[0];
    }

    /// <summary>
    /// Writes a byte to the current stream at the current position and
    /// advances the position within the stream by one byte.
    /// </summary>
    /// <param name="value">The byte to write to the stream.</param>
    /// <remarks>
    /// If the end of the stream is reached, the stream is
    /// automatically expanded.
    /// </remarks>
    public virtual void WriteByte(byte value)
    {
        // create buffer
        byte[] data = new byte[1];
        // A single-byte buffer lets WriteByte reuse Write, so a subclass only needs to implement
        // the buffered overload.
        data[0] = value;

        // write single byte
        this.Write(data, 0, 1);
    }
}
