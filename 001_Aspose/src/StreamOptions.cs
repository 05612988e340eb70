using System;

/// Reference class of Z_Stream.
internal sealed class StreamOptions
{
    private const int MAX_WBITS = 15;

    private const int Z_STREAM_ERROR = -2;

    /// next input byte
    public byte[] NextIn;

    /// index of next input byte
    public int NextInIndex;

    /// number of bytes available at next_in
    public int AvailIn;

    /// total nb of input bytes read so far
    public long TotalIn;

    /// next output byte should be put there
    public byte[] NextOut;

    /// index of next output byte in next_out
    public int NextOutIndex;

    /// remaining free space at next_out
    public int AvailOut;

    /// total nb of bytes output so far
    public long TotalOut;

    /// last error message, null if no error
    public String Message;

    /// internal state for deflate
    internal DeflateState DeflateState;

    /// internal state for inflate
    internal InflateState InflateState;

    internal int DataType;

    /// adler32 value of the uncompressed data
    public long Adler;

    internal Adler32Calculator Checksum = new Adler32Calculator();

    /// <summary>
    /// Initialize the internal stream state for decompression.
    /// </summary>
    public int InflateInit()
    {
        // 15 window bits means a 2^15 = 32768 byte history window.
        return InflateInitWindowBits(MAX_WBITS);
    }

    /// <summary>
    /// Initialize the internal stream state for decompression.
    /// </summary>
    /// <param name="nowrap">internal stream state for decompression. </param>
    public int InflateInitNoWrap(bool nowrap)
    {
        return InflateInitOptions(MAX_WBITS, nowrap);
    }

    /// <summary>
    /// Initialize the internal stream state for decompression.
    /// </summary>
    /// <param name="w">bits in the history buffer</param>
    public int InflateInitWindowBits(int w)
    {
        return InflateInitOptions(w, false);
    }

    /// <summary>
    /// Initialize the internal stream state for decompression.
    /// </summary>
    /// <param name="w">bits in the history buffer</param>
    /// <param name="nowrap">internal stream state for decompression. </param>
    public int InflateInitOptions(int w, bool nowrap) {
        InflateState = new InflateState();
        // The sign of the window bits carries the nowrap flag to the inflate state.
        return InflateState.bton(this, nowrap ? -w : w);
    }

    /// <summary>
    /// Every inflate call returns Z_STREAM_ERROR (-2) before init and after InflateEnd.
    /// </summary>
    public int Inflate(int f)
    {
        if (InflateState == null)
            return Z_STREAM_ERROR;
        return InflateState.btoo(this, f);
    }

    public int InflateEnd()
    {
        if (InflateState == null)
            return Z_STREAM_ERROR;
        int ret = InflateState.btoo(this);
        // Clearing the state makes later calls fail with Z_STREAM_ERROR instead of using an ended
        // state.
        InflateState = null;
        return ret;
    }

    public int InflateSync()
    {
        if (InflateState == null)
            return Z_STREAM_ERROR;
        return InflateState.btop(this);
    }

    public int SetInflateDictionary(byte[] d, int n)
    {
        if (InflateState == null)
            return Z_STREAM_ERROR;
        return InflateState.bton(this, d, n);
    }

    /// <summary> Initialize the internal stream state for compression.
    /// </summary>
    public int DeflateInitLevel(int level)
    {
        return DeflateInitWithWindow(level, MAX_WBITS);
    }

    /// <summary> Initialize the internal stream state for compression. </summary>
    public int DeflateInitWithFlag(int level, bool nowrap)
    {
        return DeflateInitFull(level, MAX_WBITS, nowrap);
    }

    /// <summary>
    ///  Initialize the internal stream state for compression.
    /// </summary>
    /// <param name="bits">number of memory bits to use for compression.</param>
    /// <param name="level">compression level</param>
    public int DeflateInitWithWindow(int level, int bits)
    {
        return DeflateInitFull(level, bits, false);
    }

    /// <summary> Initialize the internal stream state for compression.</summary>
    /// <param name="level">compression level</param>
    /// <param name="bits">number of memory bits to use for compression.</param>
    /// <param name="nowrap">whether to use nowrap format</param>
    public int DeflateInitFull(int level, int bits, bool nowrap)
    {
        // Each init replaces any previous deflate state.
        DeflateState = new DeflateState();
        return DeflateState.aiie(this, level, (nowrap)?-bits:bits);
    }

    public int Deflate(int flush)
    {
        if (DeflateState == null)
            return Z_STREAM_ERROR;
        return DeflateState.aiif(this, flush);
    }

    public int DeflateEnd()
    {
        if (DeflateState == null)
            return Z_STREAM_ERROR;
        // Clearing the state after End makes later deflate calls return Z_STREAM_ERROR.
        int ret = DeflateState.aiin();
        DeflateState = null;
        return ret;
    }

    public int DeflateWithFlush(int level, int strategy)
    {
        if (DeflateState == null)
            return Z_STREAM_ERROR;
        return DeflateState.aiif(this, level, strategy);
    }

    public int SetDeflateDictionary(byte[] dictionary, int dictLength)
    {
        if (DeflateState == null)
            return Z_STREAM_ERROR;
        return DeflateState.aiie(this, dictionary, dictLength);
    }

    /// <summary>
    /// Copies at most AvailOut pending bytes. For example, with 100 pending and AvailOut 40, 40
    /// bytes are copied and 60 stay pending. The read index returns to 0 once nothing is pending.
    /// </summary>
    internal void FlushPendingOutput() { int len = DeflateState.aige; if (len > AvailOut) len = AvailOut; if (len == 0) return; System.Array.Copy(DeflateState.aigc, DeflateState.aigd, NextOut, NextOutIndex, len); NextOutIndex = NextOutIndex + len; DeflateState.aigd += len; TotalOut += len; AvailOut -= len; DeflateState.aige -= len; if (DeflateState.aige == 0) { DeflateState.aigd = 0; } }

    /// <summary>Read a new buffer from the current input stream, update the
    /// adler32 and total number of bytes read.  
    /// </summary>
    internal int ReadInput(byte[] buf, int start, int size)
    {
        // Reads min(AvailIn, size) bytes. A zero count returns before the checksum or counters
        // change.
        int len = AvailIn;

        if (len > size)
            len = size;
        if (len == 0)
            return 0;

        AvailIn -= len;

        // The Adler-32 value is updated only while DeflateState.aigf is zero. DeflateState must
        // therefore be set when this runs.
        if (DeflateState.aigf == 0)
        {
            Adler = Checksum.UpdateAdler(Adler, NextIn, NextInIndex, len);
        }
        System.Array.Copy(NextIn, NextInIndex, buf, start, len);
        NextInIndex += len;
        TotalIn += len;
        return len;
    }

    /// <summary>
    /// Drops references to the caller's buffers and the checksum object.
    /// </summary>
    public void ReleaseBuffers()
    {
        NextIn = null;
        NextOut = null;
        Message = null;
        Checksum = null;
    }
}
