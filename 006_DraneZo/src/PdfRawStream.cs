/// <summary>
/// Exposes a fixed-length window of another stream, starting where that stream stood at
/// construction, as a read-only stream. It keeps its own position, and each read seeks the source
/// to the window, reads, then restores the source's position inside a lock.
/// </summary>
internal sealed class PdfRawStream : System.IO.Stream {
    private readonly System.IO.Stream source;
    private readonly long start;
    private long length;
    private long position;
    public PdfRawStream(System.IO.Stream stream, long size) {
        source = stream;
        // The window starts at the source's current position, and the source is then moved past
        // the window so its owner can keep parsing after it.
        start = stream.Position;
        length = size;
        position = 0L;
        stream.Seek(size, System.IO.SeekOrigin.Current);
    }
    public override bool CanRead {
        get {
            return source.CanRead;
        }
    }
    public override bool CanSeek {
        get {
            return source.CanSeek;
        }
    }
    public override bool CanWrite {
        get {
            return false;
        }
    }
    public override void Flush() {
        throw new System.NotSupportedException(StringDecoder2.DecodeString(1581113517));
    }
    public override long Length {
        get {
            return length;
        }
    }
    public override long Position {
        get {
            return position;
        }
        set {
            if (value < 0L) {
                throw new System.ArgumentOutOfRangeException();
            }
            position = value;
        }
    }
    /// <summary>
    /// The reported count is trimmed when the source ends up beyond the window. Example: length 10,
    /// position 8, count 5 reports 2 and advances position to 10.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count) {
        int read = count;
        lock (this) {
            long saved = source.Position;
            source.Seek(start + position, System.IO.SeekOrigin.Begin);
            source.Read(buffer, offset, count);
            if (source.Position > start + length) {
                read = (int)(length - position);
            }
            source.Seek(saved, System.IO.SeekOrigin.Begin);
        }
        position += read;
        return read;
    }
    public override int ReadByte() {
        lock (this) {
            if (position >= length) {
                return -1;
            }
            long saved = source.Position;
            source.Seek(start + position, System.IO.SeekOrigin.Begin);
            int value = source.ReadByte();
            if (value != -1) {
                position++;
            }
            source.Seek(saved, System.IO.SeekOrigin.Begin);
            return value;
        }
    }
    /// <summary>
    /// Positions are not checked against the window, so reads beyond it are cut only by the checks
    /// in Read and ReadByte.
    /// </summary>
    public override long Seek(long offset, System.IO.SeekOrigin origin) {
        switch (origin) {
        case System.IO.SeekOrigin.Begin:
            position = offset;
            break;
        case System.IO.SeekOrigin.Current:
            position += offset;
            break;
        case System.IO.SeekOrigin.End:
            position = Length + offset;
            break;
        }
        return position;
    }
    public override void SetLength(long value) {
        length = value;
    }
    public override void Write(byte[] buffer, int offset, int count) {
        throw new System.NotSupportedException(StringDecoder2.DecodeString(1581113517));
    }
    /// <summary>
    /// Does nothing, so the source stays open.
    /// </summary>
    public override void Close() {
    }
    /// <summary>
    /// Copies the whole window whatever the current position.
    /// </summary>
    public System.IO.Stream ToMemoryStream() {
        byte[] data = new byte[length];
        long saved = source.Position;
        source.Seek(start, System.IO.SeekOrigin.Begin);
        source.Read(data, 0, (int)length);
        source.Seek(saved, System.IO.SeekOrigin.Begin);
        return new System.IO.MemoryStream(data);
    }
}
