/*
 * A write-only Stream that builds an archive one entry at a time over a base stream. CreateEntry
 * first closes any open entry and then makes a new FileEntry the current one. That entry's header
 * is committed lazily: either the first Write commits it and sets up the entry's output streams,
 * or closing the entry commits it as empty. Write sends bytes to the current entry's stream.
 * Dispose or Finish closes the last entry and hands all collected entries to
 * ZipArchiveWriter.WriteArchive. Guarded members set hasFailed before they throw, and once it is
 * set the final archive is never written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class ArchiveWriter : Stream
{
    private int entryCount;
    private CompressionSettings compressionMethod;
    private ByteSource encryptionType;
    private ValueFlag encryptionStrength;
    private ly flags;
    private string comment;
    private Stream baseStream;
    private FileEntry currentEntry;
    internal WriterOption compressionLevel;
    /// <summary>
    /// Holds every committed entry keyed by its mtn() value with ordinal, case-sensitive
    /// comparison. The map is used both for the duplicate-name check and as the list handed to
    /// WriteArchive.
    /// </summary>
    private Dictionary<string, FileEntry> entries;
    /// <summary>
    /// Counts committed entries; CommitEntry compares it against 65534 whenever compressionLevel is
    /// 0.
    /// </summary>
    private int addedCount;
    private EncodingSelection extraInfo = null;
    private bool leaveOpen = false;
    private bool isDisposed = false;
    /// <summary>
    /// Once set, Dispose and FinishInternal skip closing the current entry and writing the archive,
    /// and Dispose also leaves the base stream untouched.
    /// </summary>
    private bool hasFailed = false;
    /// <summary>
    /// entryUsedZip64 is OR-ed from each closed entry's mto() value, while archiveUsedZip64 is the
    /// result of WriteArchive; UsedZip64 reports true if either is set.
    /// </summary>
    private bool entryUsedZip64 = false;
    private bool archiveUsedZip64 = false;
    private CountingStream countingStream;
    private Stream compressedStream;
    private CountingStream2 entryStream;
    /// <summary>
    /// Set by CreateEntry and cleared by CommitEntry. While it is true, the entry is known but its
    /// header and output streams do not exist yet.
    /// </summary>
    private bool headerPending;
    private string name;
    /// <summary>
    /// Stored inverted so that the default value false means a descriptor is used.
    /// </summary>
    private bool noDescriptor;
    internal yb state;
    private long entryOffset;

    public ArchiveWriter(Stream stream) : this(stream, false)
    {
    }

    /// <summary>
    /// Field initializers run before the constructor body, so the encoding is already set when
    /// Initialize copies it onto new entries.
    /// </summary>
    private Encoding encoding = Encoding.GetEncoding(StringTable2.fmp(1901445752));

    /// <summary>
    /// Defaults to 16; SetBufferSize rejects anything below 4.
    /// </summary>
    private int bufferSize = 16;

    public ArchiveWriter(Stream stream, bool leaveOpen)
    {
        this.Initialize(stream, leaveOpen, null);
    }

    private void Initialize(Stream stream, bool leaveOpen, string name)
    {
        // A base stream that cannot be read is wrapped in a CountingStream. Dispose later unwraps
        // it with GetInner so that the caller's own stream is the one disposed.
        this.baseStream = (stream.CanRead ? stream : new CountingStream(stream));
        this.SetEncryptionType((ByteSource)6);
        this.SetEncryptionStrength((ValueFlag)8);
        this.entries = new Dictionary<string, FileEntry>(StringComparer.Ordinal);
        this.compressionLevel = (WriterOption)0;
        this.leaveOpen = leaveOpen;
        this.SetCompressionMethod((CompressionSettings)0);
        // Both public constructors pass null, so the name always comes from the string table here.
        this.name = (name ?? StringTable2.fmp(1901459289));
        this.comment = RuntimeInfo.GetLabelFour();
        // -1 is one of the three kinds of value that SetEntryOffset accepts.
        this.SetEntryOffset(-1L);
    }

    public override string ToString()
    {
        return string.Format(StringTable2.fmp(1901458368), this.name, this.leaveOpen);
    }

    public int GetEntryCount()
    {
        return this.entryCount;
    }

    public void SetEntryCount(int value)
    {
        this.entryCount = value;
    }

    public CompressionSettings GetCompressionMethod()
    {
        return this.compressionMethod;
    }

    public void SetCompressionMethod(CompressionSettings value)
    {
        this.compressionMethod = value;
    }

    public ly GetFlags()
    {
        return this.flags;
    }

    public void SetFlags(ly value)
    {
        // Setting flags after disposal marks the writer failed as well as throwing.
        if (this.isDisposed)
        {
            this.hasFailed = true;
            throw new InvalidOperationException(StringTable2.fmp(1901458727));
        }

        this.flags = value;
    }

    public ByteSource GetEncryptionType()
    {
        return this.encryptionType;
    }

    public void SetEncryptionType(ByteSource value)
    {
        this.encryptionType = value;
    }

    public ValueFlag GetEncryptionStrength()
    {
        return this.encryptionStrength;
    }

    public void SetEncryptionStrength(ValueFlag value)
    {
        this.encryptionStrength = value;
    }

    public string GetComment()
    {
        return this.comment;
    }

    public void SetComment(string value)
    {
        if (this.isDisposed)
        {
            this.hasFailed = true;
            throw new InvalidOperationException(StringTable2.fmp(1901458727));
        }

        this.comment = value;
    }

    public WriterOption GetCompressionLevel()
    {
        return this.compressionLevel;
    }

    public void SetCompressionLevel(WriterOption value)
    {
        if (this.isDisposed)
        {
            this.hasFailed = true;
            throw new InvalidOperationException(StringTable2.fmp(1901458727));
        }

        this.compressionLevel = value;
    }

    public bool UsedZip64()
    {
        return this.entryUsedZip64 || this.archiveUsedZip64;
    }

    public bool UsesDescriptor()
    {
        return !this.noDescriptor;
    }

    public void SetUsesDescriptor(bool value)
    {
        this.noDescriptor = !value;
    }

    public Encoding GetEncoding()
    {
        return this.encoding;
    }

    public void SetEncoding(Encoding value)
    {
        this.encoding = value;
    }

    public EncodingSelection GetExtraInfo()
    {
        return this.extraInfo;
    }

    public void SetExtraInfo(EncodingSelection value)
    {
        this.extraInfo = value;
    }

    public static Encoding GetDefaultEncoding()
    {
        return Encoding.GetEncoding(StringTable2.fmp(1901445752));
    }

    public void SetEntryOffset(long value)
    {
        // Only 0, -1 or values of 65536 and above pass. For example, 65536 is stored, while 100 or
        // -5 throw ArgumentOutOfRangeException.
        if (value != 0L && value != -1L && value < 65536L)
        {
            throw new ArgumentOutOfRangeException(StringTable2.fmp(1901458412));
        }

        this.entryOffset = value;
    }

    public long GetEntryOffset()
    {
        return this.entryOffset;
    }

    public int GetBufferSize()
    {
        return this.bufferSize;
    }

    public void SetBufferSize(int value)
    {
        // 4 is the smallest accepted value; 3 throws.
        if (value < 4)
        {
            throw new ArgumentOutOfRangeException(StringTable2.fmp(1901459415), StringTable2.fmp(1901445840));
        }

        this.bufferSize = value;
    }

    private void EnsureUnique(FileEntry entry)
    {
        // The check uses the same mtn() key that CommitEntry later adds. A clash marks the writer
        // failed, so no archive is written at the end.
        if (this.entries.ContainsKey(entry.mtn()))
        {
            this.hasFailed = true;
            throw new ArgumentException(string.Format(StringTable2.fmp(1901458366), entry.mtn()));
        }
    }

    internal Stream GetBaseStream()
    {
        return this.baseStream;
    }

    internal string GetName()
    {
        return this.name;
    }

    public bool ContainsEntry(string entryName)
    {
        // The caller's name is passed through TempFiles.mpc before lookup, so the raw string is
        // not compared directly.
        return this.entries.ContainsKey(TempFiles.mpc(entryName));
    }

    /// <summary>
    /// The checks run in a fixed order: disposed, null buffer, no current entry, then a current
    /// entry whose mug() is true. Each failed check marks the writer failed before it throws.
    /// </summary>
    public override void Write(byte[] buffer, int offset, int count)
    {
        if (this.isDisposed)
        {
            this.hasFailed = true;
            throw new InvalidOperationException(StringTable2.fmp(1901458727));
        }

        if (buffer == null)
        {
            this.hasFailed = true;
            throw new ArgumentNullException(StringTable2.fmp(1901458297));
        }

        if (this.currentEntry == null)
        {
            this.hasFailed = true;
            throw new InvalidOperationException(StringTable2.fmp(1901458274));
        }

        if (this.currentEntry.mug())
        {
            this.hasFailed = true;
            throw new InvalidOperationException(StringTable2.fmp(1901458239));
        }

        // The first Write after CreateEntry commits the header as non-empty, which creates the
        // entryStream used just below.
        if (this.headerPending)
        {
            this.CommitEntry(false);
        }

        // A zero-length write still commits a pending header but sends no bytes.
        if (count != 0)
        {
            this.entryStream.Write(buffer, offset, count);
        }
    }

    public FileEntry CreateEntry(string entryName)
    {
        // An empty or null name is rejected before the disposed check and without setting
        // hasFailed, so the writer stays usable.
        if (string.IsNullOrEmpty(entryName))
        {
            throw new ArgumentNullException(StringTable2.fmp(1901458175));
        }

        if (this.isDisposed)
        {
            this.hasFailed = true;
            throw new InvalidOperationException(StringTable2.fmp(1901458727));
        }

        // Closing the previous entry first keeps at most one entry open and writes its trailing
        // data before the new header.
        this.CloseCurrentEntry();
        this.currentEntry = FileEntry.muo(entryName);
        this.currentEntry.azi = new StreamDecoder(this);
        // When the base stream reports it cannot seek, bit 8 is set in the entry's ayn field
        // before any header is written.
        if (!this.baseStream.CanSeek)
        {
            this.currentEntry.ayn |= 8;
        }

        // Three separate DateTime.Now calls supply the three timestamps, so they can differ by a
        // tick.
        this.currentEntry.bao(DateTime.Now, DateTime.Now, DateTime.Now);
        this.currentEntry.bao(this.GetEncryptionType());
        this.currentEntry.bao(this.GetEncryptionStrength());
        this.currentEntry.bap(this.GetEncoding());
        this.currentEntry.bao(this.GetExtraInfo());
        // A name ending in the string-table suffix makes mtt() run on the entry.
        if (entryName.EndsWith(StringTable2.fmp(1901544241)))
        {
            this.currentEntry.mtt();
        }

        // Bits 2 and 4 of the flags field are passed to the entry as two separate booleans.
        this.currentEntry.bao((this.flags & (ly)2) != 0);
        this.currentEntry.bap((this.flags & (ly)4) != 0);
        // The entry is already current when this check runs. A duplicate therefore leaves it in
        // place, with hasFailed set.
        this.EnsureUnique(this.currentEntry);
        this.headerPending = true;
        return this.currentEntry;
    }

    /// <summary>
    /// isEmpty is true only when the entry is closed without any Write. The entry is added to the
    /// map before the count limit is checked, so a rejected entry still stays in the map.
    /// </summary>
    private void CommitEntry(bool isEmpty)
    {
        this.entries.Add(this.currentEntry.mtn(), this.currentEntry);
        this.addedCount++;
        // With compressionLevel 0, the 65535th commit pushes addedCount to 65535, which is past
        // 65534, so it throws.
        if (this.addedCount > 65534 && this.compressionLevel == (WriterOption)0)
        {
            this.hasFailed = true;
            throw new InvalidOperationException(StringTable2.fmp(1901458152));
        }

        // The header call receives 99 for an empty entry and 0 otherwise.
        this.currentEntry.bao(this.baseStream, isEmpty ? 99 : 0);
        this.currentEntry.muu();
        if (!this.currentEntry.mug())
        {
            // Entries whose mug() is true get no output streams. Otherwise the known length is 0
            // for empty entries and -1 when the length is not yet known. The three streams are
            // kept in fields for Write and CloseCurrentEntry.
            this.currentEntry.bao(this.baseStream, (long)(isEmpty ? 0 : -1), out this.countingStream, out this.compressedStream, out this.entryStream);
        }

        this.headerPending = false;
    }

    /// <summary>
    /// If no Write happened, the header is committed as empty here, so every created entry reaches
    /// the map.
    /// </summary>
    private void CloseCurrentEntry()
    {
        if (this.currentEntry != null)
        {
            if (this.headerPending)
            {
                this.CommitEntry(true);
            }

            // The entry is finished with the same three streams CommitEntry produced, and bas then
            // runs against the base stream.
            this.currentEntry.bao(this.baseStream, this.countingStream, this.compressedStream, this.entryStream);
            this.currentEntry.bas(this.baseStream);
            bool? zip64 = this.currentEntry.mto();
            if (zip64.HasValue)
            {
                this.entryUsedZip64 |= this.currentEntry.mto().Value;
            }

            // The streams are cleared so that the next entry starts from fresh ones. currentEntry
            // itself stays set.
            this.countingStream = null;
            this.compressedStream = null;
            this.entryStream = null;
        }
    }

    /// <summary>
    /// Runs its work only once. On the normal path it closes the last entry, writes the archive,
    /// and then closes the underlying stream unless leaveOpen was requested.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (!this.isDisposed)
        {
            if (disposing && !this.hasFailed)
            {
                this.CloseCurrentEntry();
                this.archiveUsedZip64 = ZipArchiveWriter.WriteArchive(this.baseStream, this.entries.Values, 1u, this.compressionLevel, this.GetComment(), new StreamDecoder(this));
                Stream stream = null;
                CountingStream counting = this.baseStream as CountingStream;
                if (counting != null)
                {
                    stream = counting.GetInner();
                    // The CountingStream wrapper is disposed whether or not leaveOpen is set; only
                    // the inner stream respects leaveOpen.
                    counting.Dispose();
                }
                else
                {
                    stream = this.baseStream;
                }

                if (!this.leaveOpen)
                {
                    stream.Dispose();
                }

                this.baseStream = null;
            }

            this.isDisposed = true;
        }
    }

    /// <summary>
    /// Performs the same closing and archive writing as Dispose but never disposes the base stream.
    /// Because it sets isDisposed, a later Dispose does nothing.
    /// </summary>
    private void FinishInternal()
    {
        if (!this.isDisposed)
        {
            if (!this.hasFailed)
            {
                this.CloseCurrentEntry();
                this.archiveUsedZip64 = ZipArchiveWriter.WriteArchive(this.baseStream, this.entries.Values, 1u, this.compressionLevel, this.GetComment(), new StreamDecoder(this));
            }

            this.isDisposed = true;
        }
    }

    public void Finish()
    {
        this.FinishInternal();
    }

    public override bool CanRead
    {
        get
        {
            return false;
        }
    }

    public override bool CanSeek
    {
        get
        {
            return false;
        }
    }

    public override bool CanWrite
    {
        get
        {
            return true;
        }
    }

    public override long Length
    {
        get
        {
            throw new NotSupportedException();
        }
    }

    public override long Position
    {
        get
        {
            // Reports the base stream's position, which is the CountingStream when the caller's
            // stream was not readable.
            return this.baseStream.Position;
        }
        set
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Does nothing, so data reaches the base stream only through the entry streams and the final
    /// archive write.
    /// </summary>
    public override void Flush()
    {
    }

    public void Reset()
    {
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        throw new NotSupportedException(StringTable2.fmp(1901580485));
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException(StringTable2.fmp(1901458094));
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }
}
