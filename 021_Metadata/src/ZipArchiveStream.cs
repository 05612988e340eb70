using System;
using System.IO;
using System.Text;

/// <summary>
/// Read-only stream over the entries of a ZIP archive.
/// </summary>
internal sealed class ZipArchiveStream : Stream
{
    // ---------------------------------------------------------------------
    #region Fields.

    /// <summary>
    /// Buffer size
    /// </summary>
    private int bufferSize;

    /// <summary>
    /// Base stream
    /// </summary>
    private Stream baseStream;

    /// <summary>
    /// Encoding
    /// </summary>
    private Encoding encoding;

    /// <summary>
    /// Current entry header
    /// </summary>
    private ArchiveEntryHeader currentHeader;

    /// <summary>
    /// Indicates whether an entry header has been read
    /// </summary>
    private bool headerRead;

    /// <summary>
    /// Indicates whether the entry data still has to be opened
    /// </summary>
    private bool entryDataPending;

    /// <summary>
    /// Stream helper
    /// </summary>
    private MetadataReaderSet streamHelper;

    /// <summary>
    /// Current entry data
    /// </summary>
    private ZipEntryData entryStream;

    /// <summary>
    /// Remaining entry data size
    /// </summary>
    private long remainingSize;

    /// <summary>
    /// Entry name
    /// </summary>
    internal string EntryName;

    /// <summary>
    /// Current entry position
    /// </summary>
    private long currentEntryPosition;

    /// <summary>
    /// File
    /// </summary>
    private string file;

    /// <summary>
    /// Leave open flag
    /// </summary>
    private bool leaveOpen;

    /// <summary>
    /// Disposed flag
    /// </summary>
    private bool disposed;

    /// <summary>
    /// Search signature flag
    /// </summary>
    private bool searchSignature;

    /// <summary>
    /// Indicates whether the stream was accessed after being disposed
    /// </summary>
    private bool accessedAfterDispose;

    #endregion
    // ---------------------------------------------------------------------
    #region Constructors.

    /// <summary>
    /// Initializes a new instance of the <see cref="ZipArchiveStream" /> class.
    /// </summary>
    /// <param name="file">The file.</param>
    public ZipArchiveStream(string file)
    {
        // The file is shared for reading only. This instance owns the stream, since leaveOpen is
        // false, so Dispose closes it.
        this.baseStream = System.IO.File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read);
        this.Init(this.baseStream, false, file);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ZipArchiveStream" /> class.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <param name="leaveOpen">if set to <c>true</c> to leave stream open.</param>
    public ZipArchiveStream(Stream stream, bool leaveOpen)
    {
        this.Init(stream, leaveOpen, null);
    }

    /// <summary>
    /// Init internal.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <param name="leaveOpen">if set to <c>true</c> [leave open].</param>
    /// <param name="file">The file.</param>
    private void Init(Stream stream, bool leaveOpen, string file)
    {
        this.baseStream = stream;
        // This check runs before any other state is set, so an unreadable stream leaves the
        // instance unusable.
        if (!this.baseStream.CanRead)
        {
            throw new DateConversionException(StringTable.GetTagName(-510168039));
        }

        this.streamHelper = new MetadataReaderSet(this);
        this.encoding = Encoding.GetEncoding(StringTable.GetTagName(-510160789));
        this.leaveOpen = leaveOpen;

        // start by searching for the first entry signature
        this.searchSignature = true;
        // Streams given without a file name get a placeholder from the string table. It is used
        // only by ToString.
        this.file = file ?? StringTable.GetTagName(-510162943);
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> of the state of this instance.
    /// </summary>
    /// <returns>The state.</returns>
    public override string ToString()
    {
        return string.Format(StringTable.GetTagName(-510166018), this.file, this.leaveOpen);
    }
    #endregion
    // ---------------------------------------------------------------------
    #region Properties

    /// <summary>
    /// Gets encoding.
    /// </summary>
    /// <returns>Returns encoding.</returns>
    public Encoding GetEncoding()
    {
        return this.encoding;
    }

    /// <summary>
    /// Sets encoding.
    /// </summary>
    /// <param name="value">Encoding.</param>
    public void SetEncoding(Encoding value)
    {
        this.encoding = value;
    }

    /// <summary>
    /// Gets buffer size.
    /// </summary>
    /// <returns>Buffer size.</returns>
    public int GetBufferSize()
    {
        return this.bufferSize;
    }

    /// <summary>
    /// Sets buffer size.
    /// </summary>
    /// <param name="value">Buffer size.</param>
    public void SetBufferSize(int value)
    {
        this.bufferSize = value;
    }

    /// <summary>
    /// Sets the name of the entry to read.
    /// </summary>
    /// <param name="value">Entry name.</param>
    public void SetEntryName(string value)
    {
        if (this.disposed)
        {
            this.accessedAfterDispose = true;
            throw new InvalidOperationException(StringTable.GetTagName(-510166101));
        }

        this.EntryName = value;
    }

    /// <summary>
    /// Gets base stream
    /// </summary>
    /// <returns>Returns base stream.</returns>
    internal Stream GetBaseStream()
    {
        return this.baseStream;
    }
    #endregion
    // ---------------------------------------------------------------------
    #region Stream members

    /// <summary>
    /// Gets a value indicating whether the current stream supports reading.
    /// </summary>
    /// <value><c>true</c> if the stream supports reading; otherwise, <c>false</c>.</value>
    public override bool CanRead
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Gets a value indicating whether the current stream supports seeking.
    /// </summary>
    /// <value><c>true</c> if the stream supports seeking; otherwise, <c>false</c>.</value>
    public override bool CanSeek
    {
        get
        {
            return this.baseStream.CanSeek;
        }
    }

    /// <summary>
    /// Gets a value indicating whether the current stream supports writing.
    /// </summary>
    /// <value>Always returns false.</value>
    public override bool CanWrite
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Gets the length of the stream in bytes.
    /// </summary>
    /// <value>The length of the stream in bytes.</value>
    public override long Length
    {
        get
        {
            return this.baseStream.Length;
        }
    }

    /// <summary>
    /// Gets or sets the position.
    /// </summary>
    /// <value>The position.</value>
    public override long Position
    {
        get
        {
            return this.baseStream.Position;
        }

        set
        {
            // This goes through Seek, so setting Position also makes the next ReadNextEntry search
            // for an entry signature again.
            this.Seek(value, SeekOrigin.Begin);
        }
    }

    /// <summary>Flushes this instance.</summary>
    public override void Flush()
    {
        throw new NotSupportedException(StringTable.GetTagName(-510166135));
    }

    /// <summary>
    /// Writing is not supported.
    /// </summary>
    /// <param name="buffer">An array of bytes.</param>
    /// <param name="offset">The zero-based byte offset in <paramref name="buffer" />.</param>
    /// <param name="count">The number of bytes to be written.</param>
    /// <exception cref="T:System.NotSupportedException">The stream does not support writing.</exception>
    public override void Write(byte[] buffer, int offset, int count)
    {
        throw new NotSupportedException(StringTable.GetTagName(-510166123));
    }

    /// <summary>
    /// Reads data of the current entry.
    /// </summary>
    /// <param name="buffer">The buffer.</param>
    /// <param name="offset">The offset in buffer.</param>
    /// <param name="count">The count bytes to read from stream.</param>
    /// <returns>
    /// Number of bytes actually read.
    /// </returns>
    /// <exception cref="T:System.InvalidOperationException">The stream has been disposed.</exception>
    public override int Read(byte[] buffer, int offset, int count)
    {
        // After disposal, every read throws and also marks the instance as accessed after dispose.
        if (this.disposed)
        {
            this.accessedAfterDispose = true;
            throw new InvalidOperationException(StringTable.GetTagName(-510166101));
        }

        // Entry data is opened on the first Read after ReadNextEntry. The EntryName set before
        // that Read is the one passed to lli.
        if (this.entryDataPending)
        {
            this.OpenEntryData();
        }

        // This returns 0 at the end of the entry's data. It also returns 0 before any entry is
        // read, because remainingSize starts at 0 and nothing is pending.
        if (this.remainingSize == 0)
        {
            return 0;
        }

        // The read is clamped to the bytes left in the entry. The cast is safe because the value
        // is at most count. For example, 10 left and a count of 4096 reads 10.
        int bytesToRead = (this.remainingSize > count) ? count : (int)this.remainingSize;
        int bytesRead = this.entryStream.Read(buffer, offset, bytesToRead);

        this.remainingSize -= bytesRead;
        // Once the entry is fully consumed, its state code goes to the header through lkg. The
        // base stream then goes back to the position recorded after the header.
        if (this.remainingSize == 0)
        {
            int stateCode = this.entryStream.GetStateCode();
            this.currentHeader.lkg(stateCode);
            this.baseStream.Seek(this.currentEntryPosition, SeekOrigin.Begin);
        }

        return bytesRead;
    }

    /// <summary>
    /// Reads next entry from stream.
    /// </summary>
    /// <returns>
    /// Next entry header.
    /// </returns>
    public ArchiveEntryHeader ReadNextEntry()
    {
        if (this.searchSignature)
        {
            // 0x04034B50 is the ZIP local file header signature. A return of -1 means the rest of
            // the stream holds no entry.
            if (ZipUtils.FindSignatureOffset(this.baseStream, 0x04034B50) == -1L)
            {
                // no further entries
                return null;
            }

            // update base stream position
            this.baseStream.Seek(-4, SeekOrigin.Current);
        }
        else if (this.headerRead)
        {
            // Without a search, reading continues from the position recorded right after the
            // previous header, wherever Read left the base stream.
            this.baseStream.Seek(this.currentEntryPosition, SeekOrigin.Begin);
        }

        // read entry header
        this.currentHeader = ArchiveEntryHeader.hhh(this.streamHelper, !this.headerRead);
        // Read and the next ReadNextEntry both return the base stream to this position.
        this.currentEntryPosition = this.baseStream.Position;
        this.headerRead = true;
        this.entryDataPending = true;

        // reset signature search
        this.searchSignature = false;

        return this.currentHeader;
    }

    /// <summary>
    /// When overridden in a derived class, sets the position within the current stream.
    /// </summary>
    /// <param name="offset">A byte offset relative to the <paramref name="origin" /> parameter.</param>
    /// <param name="origin">A value of type <see cref="T:System.IO.SeekOrigin" /> indicating the reference point used to obtain the new position.</param>
    /// <returns>The new position within the current stream.</returns>
    /// <exception cref="T:System.IO.IOException">An I/O error occurred. </exception>
    public override long Seek(long offset, SeekOrigin origin)
    {
        // next entry has to be located by its signature
        this.searchSignature = true;
        return this.baseStream.Seek(offset, origin);
    }

    /// <summary>
    /// When overridden in a derived class, sets the length of the current stream.
    /// </summary>
    /// <param name="value">The desired length of the current stream in bytes.</param>
    /// <exception cref="T:System.IO.IOException">An I/O error occurred. </exception>
    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }
    #endregion

    #region Protected Methods

    /// <summary>
    /// Releases the unmanaged resources used by the <see cref="T:System.IO.Stream" /> and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
        // prevent double disposing
        if (this.disposed)
        {
            return;
        }

        if (disposing)
        {
            if (this.accessedAfterDispose)
            {
                return;
            }

            // The base stream is closed only when it is owned. The file constructor always passes
            // false for leaveOpen.
            if (this.leaveOpen == false)
            {
                this.baseStream.Dispose();
            }
        }

        // This flag is set on both the disposing and finalizer paths, so later Read or
        // SetEntryName calls throw.
        this.disposed = true;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Opens the data of the current entry.
    /// </summary>
    private void OpenEntryData()
    {
        this.entryStream = this.currentHeader.lli(this.EntryName);
        // The length comes from the entry data, so Read never goes past the entry's end.
        this.remainingSize = this.entryStream.Length;
        this.entryDataPending = false;
    }
    #endregion
}
