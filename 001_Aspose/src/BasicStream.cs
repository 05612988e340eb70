/// <summary>
/// Exposes a read-only stream that pulls bytes from a wrapped stream and passes them through a
/// zlib-style codec, inflating or deflating as the caller reads. The constructors choose the
/// direction: reading compresses only when the options hold no inflate state. Read refills a
/// 4096-byte input buffer from the base stream whenever the codec has used it up, then runs the
/// codec into the caller's buffer, looping until some output appears or the codec stops. Dispose
/// closes the base stream, while DisposeStreams leaves it open; both mark the object disposed only
/// once.
/// </summary>
internal class BasicStream : ReadOnlyStreamBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    protected StreamOptions codec;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    protected byte[] inputBuffer = new byte[4096];
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    protected int flushMode;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    protected byte[] singleByte = new byte[1];
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    protected bool compress;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    protected System.IO.Stream baseStream;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    protected bool disposed;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool endOfInput;
    public BasicStream(System.IO.Stream stream) : this(stream, false)
    {
    }
    public BasicStream(System.IO.Stream stream, bool noWrap) : this(stream, CreateInflater(noWrap))
    {
    }
    public BasicStream(System.IO.Stream stream, StreamOptions options)
    {
        // A null options object is replaced with a fresh one, and an object with neither state
        // gets InflateInit, so this path decompresses by default. compress is then true only when
        // the options were prepared for deflate.
        if (options == null)
        {
            options = new StreamOptions();
        }
        if (options.InflateState == null && options.DeflateState == null)
        {
            options.InflateInit();
        }
        baseStream = stream;
        compress = options.InflateState == null;
        codec = options;
        // The input window starts empty, so the first Read call loads data from the base stream
        // before calling the codec.
        codec.NextIn = inputBuffer;
        codec.NextInIndex = 0;
        codec.AvailIn = 0;
    }
    public BasicStream(System.IO.Stream stream, int level) : this(stream, level, false)
    {
    }
    public BasicStream(System.IO.Stream stream, int level, bool noWrap)
    {
        baseStream = stream;
        compress = true;
        codec = new StreamOptions();
        codec.DeflateInitWithFlag(level, noWrap);
        codec.NextIn = inputBuffer;
        codec.NextInIndex = 0;
        codec.AvailIn = 0;
    }
    private static StreamOptions CreateInflater(bool noWrap)
    {
        StreamOptions options = new StreamOptions();
        options.InflateInitNoWrap(noWrap);
        return options;
    }
    /// <summary>
    /// Does the same as Dispose but passes false, so the base stream is left open for the caller.
    /// </summary>
    protected void DisposeStreams(bool disposing)
    {
        if (disposing)
        {
            CloseBaseStream(false);
        }
        base.Dispose(disposing);
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            CloseBaseStream(true);
        }
        base.Dispose(disposing);
    }
    private void CloseBaseStream(bool closeStream)
    {
        // The disposed flag turns later calls into no-ops, so the base stream is disposed at most
        // once.
        if (!disposed)
        {
            disposed = true;
            if (closeStream)
            {
                baseStream.Dispose();
            }
        }
    }
    public virtual int GetFlushMode()
    {
        return flushMode;
    }
    public virtual void SetFlushMode(int mode)
    {
        flushMode = mode;
    }
    public override int Read(byte[] buffer, int offset, int count)
    {
        StreamUtil.axgd(buffer, offset, count);
        // A zero count returns before the codec's output pointers are touched.
        if (count == 0)
        {
            return 0;
        }
        codec.NextOut = buffer;
        codec.NextOutIndex = offset;
        codec.AvailOut = count;
        int status;
        // The loop keeps feeding input while nothing has been written yet and the codec reports
        // status 0, so a call returns 0 only at the end of data.
        do
        {
            if (codec.AvailIn == 0 && !endOfInput)
            {
                codec.NextInIndex = 0;
                codec.AvailIn = baseStream.Read(inputBuffer, 0, inputBuffer.Length);
                if (codec.AvailIn <= 0)
                {
                    codec.AvailIn = 0;
                    endOfInput = true;
                }
            }
            // Once the base stream is exhausted, compression runs with the zlib finish mode (4)
            // so buffered data and the trailer are emitted.
            status = compress ? codec.Deflate(endOfInput ? 4 : flushMode) : codec.Inflate(flushMode);
            // Once input is exhausted, zlib's buffer-error status (-5) means nothing more can be
            // produced, and it is reported as end of stream.
            if (endOfInput && status == -5)
            {
                return 0;
            }
            // Any status other than 0 or 1 (stream end) becomes an IOException that carries the
            // codec's Message.
            if (status != 0 && status != 1)
            {
                throw new System.IO.IOException((compress ? StringTable.xjd(-301411413) : StringTable.xjd(-301452304)) + StringTable.xjd(-301940327) + codec.Message);
            }
            if (endOfInput || status == 1)
            {
                // If the stream has ended and no bytes were written in this call, 0 is returned to
                // signal end of stream.
                if (codec.AvailOut == count)
                {
                    return 0;
                }
            }
        }
        while (codec.AvailOut == count && status == 0);
        // Returns the number of bytes written. For example, count 100 with 40 bytes of output
        // space left gives 60.
        return count - codec.AvailOut;
    }
    public override int ReadByte()
    {
        // Reuses the one-byte field buffer. Both 0 and a negative result from Read map to -1.
        if (Read(singleByte, 0, 1) <= 0)
        {
            return -1;
        }
        return singleByte[0];
    }
    public virtual long GetTotalIn()
    {
        return codec.TotalIn;
    }
    public virtual long GetTotalOut()
    {
        return codec.TotalOut;
    }
}
