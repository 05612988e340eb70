using System.IO;
using System.Linq;

/// <summary>
/// Read-only view: CanRead is always true and CanWrite always false, whatever the wrapped stream
/// reports. The byte-array constructor wraps the bytes in a MemoryStream.
/// </summary>
internal sealed class StreamReaderWrapper : StreamWrapper
{
    public StreamReaderWrapper(byte[] bytes)
        : this(new MemoryStream(bytes))
    {
    }

    public StreamReaderWrapper(Stream stream)
        : base(stream)
    {
    }

    #region Overrides of Stream

    /// <summary>
    /// When overridden in a derived class, reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.
    /// </summary>
    /// <param name="buffer">An array of bytes. When this method returns, the buffer contains the specified byte array with the values between offset and (offset + count - 1) replaced by the characters read from the current stream.</param>
    /// <param name="offset">The zero-based byte offset in buffer at which to begin storing the data read from the current stream.</param>
    /// <param name="count">The maximum number of bytes to be read from the current stream.</param>
    /// <returns>
    /// The total number of bytes read into the buffer. This can be less than the number of bytes requested if that many bytes are not currently available, or zero (0) if the end of the stream has been reached.
    /// </returns>
    public override int Read(byte[] buffer, int offset, int count)
    {
        // Passes straight through, so position and end of stream follow the wrapped stream.
        return innerStream.Read(buffer, offset, count);
    }

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether the current stream supports reading.
    /// </summary>
    /// <returns>
    /// true if the stream supports reading; otherwise, false.
    /// </returns>
    public override bool CanRead => true;

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether the current stream supports writing.
    /// </summary>
    /// <returns>
    /// true if the stream supports writing; otherwise, false.
    /// </returns>
    public override bool CanWrite => false;

    #endregion
}
