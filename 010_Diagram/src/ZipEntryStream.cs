/*
 * Reads entries one after another from a stream of archive records. NextEntry finds or skips to
 * the next header, parses it and marks its data as pending. The first Read after that opens the
 * data chosen by SetEntryName and serves bytes until they run out, then moves the base stream back
 * to the saved position. Any seek makes the next NextEntry search for a signature again instead of
 * using the saved position. Writing and flushing are not supported.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

internal sealed class ZipEntryStream : Stream
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int bufferSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Stream baseStream;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Encoding encoding;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ContentSource currentEntry;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool hasEntry;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool entryDataPending;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TargetWrapper target;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private LimitedStream entryStream;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long remaining;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string entryName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long entryEnd;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string name;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool leaveOpen;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool disposed;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool searchSignature;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool usedAfterDispose;

    public ZipEntryStream(Stream stream) : this(stream, false)
    {
    }

    public ZipEntryStream(string path)
    {
        var stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        Init(stream, false, path);
    }

    public ZipEntryStream(Stream stream, bool leaveOpen)
    {
        Init(stream, leaveOpen, null);
    }

    private void Init(Stream stream, bool leaveOpen, string path)
    {
        baseStream = stream;
        if (!baseStream.CanRead)
        {
            throw new DiagramException4(StringTable.GetString2(-231406210));
        }
        // Only readable streams are accepted. A path opens the file read-only with shared read
        // access, and the name falls back to a fixed string when no path is given.
        target = new TargetWrapper(this);
        encoding = Encoding.GetEncoding(StringTable.GetString2(-231380376));
        this.leaveOpen = leaveOpen;
        // Starting in search mode makes the first NextEntry scan for a signature instead of
        // seeking to a saved position.
        searchSignature = true;
        name = path ?? StringTable.GetString2(-231402857);
    }

    public override string ToString()
    {
        return string.Format(StringTable.GetString2(-231406247), name, leaveOpen);
    }

    public Encoding GetEncoding()
    {
        return encoding;
    }

    public void SetEncoding(Encoding encoding)
    {
        this.encoding = encoding;
    }

    public int GetBufferSize()
    {
        return bufferSize;
    }

    public void SetBufferSize(int value)
    {
        bufferSize = value;
    }

    public void SetEntryName(string fileName)
    {
        if (disposed)
        {
            usedAfterDispose = true;
            throw new InvalidOperationException(StringTable.GetString2(-231406324));
        }
        entryName = fileName;
    }

    private void OpenEntryData()
    {
        // The entry name must be set before the first Read after NextEntry, since it picks which
        // data the current entry opens.
        entryStream = currentEntry.qlc(entryName);
        remaining = entryStream.Length;
        entryDataPending = false;
    }

    internal Stream GetBaseStream()
    {
        return baseStream;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (disposed)
        {
            usedAfterDispose = true;
            throw new InvalidOperationException(StringTable.GetString2(-231406324));
        }

        if (entryDataPending)
        {
            OpenEntryData();
        }

        if (remaining == 0L)
        {
            return 0;
        }
        // The request is capped at what is left: with 10 bytes remaining and a count of 4096, only
        // 10 are asked for. The count actually returned, not the request, is subtracted.
        int num = (remaining > count) ? count : ((int)remaining);
        int track = entryStream.Read(buffer, offset, num);
        remaining -= track;
        // Once the entry is drained, the base stream goes back to entryEnd, so a following
        // NextEntry without a seek continues from there.
        if (remaining == 0L)
        {
            entryStream.CurrentOffset();
            baseStream.Seek(entryEnd, SeekOrigin.Begin);
        }
        return track;
    }

    public ContentSource NextEntry()
    {
        if (searchSignature)
        {
            long result;
            // When the search reports -1, no further entry exists and null is returned.
            if ((result = bde.owh(baseStream, 67324752)) == -1L)
            {
                return null;
            }
            baseStream.Seek(-4L, SeekOrigin.Current); // reset to start of signature
        }
        else if (hasEntry)
        {
            baseStream.Seek(entryEnd, SeekOrigin.Begin); // reset to end of previous entry data
        }
        // The second argument is true only for the first entry parsed by this stream.
        currentEntry = ContentSource.qkp(target, !hasEntry);
        // entryEnd is the base position right after the header is parsed, and both Read and the
        // next NextEntry return to it.
        entryEnd = baseStream.Position;
        hasEntry = true;
        entryDataPending = true; // <-- data in new entry
        searchSignature = false;
        return currentEntry;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposed)
        {
            return;
        }
        if (disposing)
        {
            if (usedAfterDispose)
            {
                return;
            }
            // The base stream is closed only when leaveOpen was false.
            if (!leaveOpen)
            {
                baseStream.Dispose();
            }
        }
        disposed = true;
    }

    public override bool CanRead
    {
        get { return true; }
    }

    public override bool CanSeek
    {
        get { return baseStream.CanSeek; }
    }

    public override bool CanWrite
    {
        get { return false; }
    }

    public override long Length
    {
        get { return baseStream.Length; }
    }

    public override long Position
    {
        get { return baseStream.Position; }
        set { Seek(value, SeekOrigin.Begin); }
    }

    public override void Flush()
    {
        throw new NotSupportedException(StringTable.GetString2(-231406098));
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        throw new NotSupportedException(StringTable.GetString2(-231406110));
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        // Any seek, including setting Position, switches back to search mode, because reading now
        // resumes somewhere other than the saved entry position.
        searchSignature = true;
        long ret = baseStream.Seek(offset, origin);
        return ret;
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }
}
