/// <summary>
/// Stream that encodes the data written to it.
/// </summary>
internal sealed class EncodingStream : WriteOnlyStreamWrapper
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EncodingStream"/> class.
    /// </summary>
    /// <param name="stream">The stream</param>
    internal EncodingStream(System.IO.Stream stream) :
        base(stream) { }

    /// <summary>
    /// Writes a sequence of bytes to the current stream.
    /// </summary>
    /// <param name="buffer">The buffer</param>
    /// <param name="offset">The byte offset in array at which to begin writing.</param>
    /// <param name="count">The number of bytes to be written to the current stream</param>
    public override void Write(byte[] buffer, int offset, int count)
    {
        // Each call passes its slice straight to CompressInto with aa.Encrypt, writing into the
        // inner stream. Nothing is buffered here between calls.
        StreamCompression.CompressInto(buffer, offset, count, innerStream, aa.Encrypt);
    }
}
