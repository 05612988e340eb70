using System;

/// <summary> A class that holds an underlying stream and computes a CRC over the bytes passing through it.</summary>
internal sealed class RecordingStream : System.IO.Stream, System.IDisposable
{
    /// <summary> The underlying stream.</summary>
    private System.IO.Stream stream;

    /// <summary> Calculator accumulating the CRC and byte count of the contents of the
    ///   stream.
    ///
    /// </summary>
    private Crc32Calculator2 hash;

    /// <summary> State flag tied to whether or not the stream should be closed when this object is
    ///   closed.
    ///
    /// </summary>
    private bool leaveOpen;

    /// <summary> The maximum number of bytes that may be read, or -99 for no limit.</summary>
    private long _allowedReadBytesCount = - 99;

    /// <summary> Builds a <see cref="RecordingStream"/> wrapping an underlying stream.</summary>
    /// <param name="leaveOpenFlag">A flag specifying if the underlying stream should remain open or not.
    /// </param>
    /// <param name="allowedReadBytesCount">The maximum number of bytes to read, or -99 for no limit.
    /// </param>
    /// <param name="underlying">
    /// An underlying stream whose bytes this object should record.
    /// </param>
    private RecordingStream(bool leaveOpenFlag, long allowedReadBytesCount, System.IO.Stream underlying)
    {
        // The stream takes no ownership of underlying beyond closing it on Close when leaveOpen is
        // false.
        this.stream = underlying;
        this.hash = new Crc32Calculator2();
        this._allowedReadBytesCount = allowedReadBytesCount;            
        this.leaveOpen = leaveOpenFlag;
    }



    /// <summary> Return the number of bytes this object has recorded.</summary>
    /// <returns> Returns the number of recorded bytes.</returns>
    internal long RecordedLength() => this.hash.GetTotalBytes();

    /// <summary>
    ///   Returns the CRC value accumulated so far.</summary>
    internal int RecordedByte() => this.hash.GetCrcValue();

    /// <summary> Get the flag that specifies if this class should leave the underlying stream open.
    /// </summary>
    internal bool LeaveOpen() => this.leaveOpen;

    /// <summary> Set the flag that specifies if this class should leave the underlying stream
    ///   open.
    ///
    /// </summary>
    internal void SetLeaveOpen(bool value)
    {
        this.leaveOpen = value;
    }
    #region Reader Overrides

    /// <see cref="M:System.IO.Stream.Read(System.Byte[],System.Int32,System.Int32)">
    /// </see>
    public override int Read(byte[] buffer, int offset, int count)
    {
        // When a limit is set, the request is cut to what remains of it; 0 is returned once the
        // limit is reached, so readers see end of stream.
        int maximalAvailableReadBytes = count;
        if (_allowedReadBytesCount != -99)
        {
            // The count already hashed is the number of bytes read so far, so no separate position
            // counter is needed.
            if (hash.GetTotalBytes() >= _allowedReadBytesCount)
                return 0;

            long availableReadBytes = _allowedReadBytesCount - hash.GetTotalBytes();
            if (availableReadBytes < count)
            {
                // The narrowing cast is safe here because availableReadBytes is below count, which
                // is an int.
                maximalAvailableReadBytes = (System.Int32)availableReadBytes;
            }
        }
        
        int read_ed_ = this.stream.Read(buffer, offset, maximalAvailableReadBytes);            
        // Only bytes actually returned are hashed, so a short or empty read leaves the CRC and
        // count in step with the data.
        if (read_ed_ > 0)
        {
            this.hash.AddBytes(buffer, offset, read_ed_);
        }
        return read_ed_;
    }
    #endregion

    #region Writer Overrides

    /// <see cref="M:System.IO.Stream.Write(System.Byte[],System.Int32,System.Int32)">
    /// </see>
    public override void Write(byte[] buffer, int offset, int count)
    {
        // Bytes are hashed before the inner write; if that write throws, they have already been
        // counted.
        if (count > 0)
        {
            this.hash.AddBytes(buffer, offset, count);
        }
        this.stream.Write(buffer, offset, count);
    }
    #endregion

    #region Properties

    /// <see cref="P:System.IO.Stream.CanRead">
    /// </see>
    public override bool CanRead => this.stream.CanRead;

    /// <see cref="P:System.IO.Stream.CanSeek">
    /// </see>
    public override bool CanSeek => this.stream.CanSeek;

    /// <see cref="P:System.IO.Stream.CanWrite">
    /// </see>
    public override bool CanWrite => this.stream.CanWrite;

    /// <see cref="M:System.IO.Stream.Flush">
    /// </see>
    public override void Flush()
    {
        this.stream.Flush();
    }

    /// <see cref="P:System.IO.Stream.Length">
    /// </see>
    public override long Length
    {
        get
        {
            // With a limit set, the reported length is the limit, not the inner stream's length,
            // matching what Read will ever yield.
            if (this._allowedReadBytesCount == -99)
                return stream.Length;
            else
                return this._allowedReadBytesCount;
        }
    }

    /// <see cref="P:System.IO.Stream.Position">
    /// </see>
    public override long Position
    {
        // Position is the number of bytes recorded, which counts reads and writes alike; seeking
        // is refused, so it only grows.
        get => this.hash.GetTotalBytes();
        set => throw new System.NotSupportedException();
    }
    #endregion

    #region Methods

    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
        throw new System.NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new System.NotSupportedException();
    }
    /// <summary>
    /// Close runs first so the inner stream is closed unless leaveOpen is set.
    /// </summary>
    public void Dispose()
    {
        Close();
        this.Dispose(true);
        System.GC.SuppressFinalize(this);
    }

    public override void Close()
    {
        base.Close();
        if (!this.leaveOpen)
        {
            this.stream.Close();
        }
    }
    #endregion
}
