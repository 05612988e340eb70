using System.IO;

/// <summary>
/// Represents a write-only stream that buffers written data in memory and copies it to the target stream on close.
/// </summary>
internal sealed class DeferredWriteStream : StreamWrapper
{
    /// <summary>
    /// The stream that receives the buffered data on close.
    /// </summary>
    private readonly Stream targetStream;

    /// <summary>
    /// Initializes a new instance of the <see cref="DeferredWriteStream"/> class.
    /// </summary>
    public DeferredWriteStream()
        : base(new MemoryStream())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DeferredWriteStream"/> class.
    /// </summary>
    /// <param name="targetStream">The stream that receives the buffered data on close.</param>
    public DeferredWriteStream(Stream targetStream)
        : this()
    {
        // Chaining to this() makes innerStream a MemoryStream; the target receives nothing until
        // Close.
        this.targetStream = targetStream;
    }

    /// <inheritdoc />
    public override void Write(byte[] buffer, int offset, int count)
    {
        this.innerStream.Write(buffer, offset, count);
    }

    /// <inheritdoc />
    public override bool CanRead
    {
        get { return false; }
    }

    /// <inheritdoc />
    public override bool CanWrite
    {
        get { return true; }
    }

    /// <inheritdoc />
    public override void Close()
    {
        // Without a target, closing just discards the buffer. On a second Close the closed buffer
        // reports CanSeek as false, so nothing is copied twice.
        if (this.targetStream != null && this.innerStream.CanSeek && this.innerStream.CanRead)
        {
            // Writes leave the position at the end; without this rewind nothing would be copied.
            this.innerStream.Seek(0, SeekOrigin.Begin);
            byte[] buffer = new byte[16384];
            int read;
            while ((read = this.innerStream.Read(buffer, 0, buffer.Length)) > 0)
            {
                this.targetStream.Write(buffer, 0, read);
            }

            this.targetStream.Flush();
            // The target is closed here; this stream owns it, so callers must not reuse it
            // afterwards.
            this.targetStream.Close();
        }

        this.innerStream.Close();
        base.Close();
    }
}
