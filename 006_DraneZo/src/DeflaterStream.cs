using System;
using System.IO.Compression;

/// <summary>
/// Holds the buffers and engines of a zlib deflate or inflate stream.
/// </summary>
internal sealed class DeflaterStream
{
    /// <summary>
    /// ReadFromBuffer takes at most inputCount bytes from input, starting at inputOffset, and
    /// advances both. totalIn only grows.
    /// </summary>
    public byte[] input = null;
    public int inputOffset = 0;
    public int inputCount = 0;
    public long totalIn = 0;

    /// <summary>
    /// CopyOutput writes into output at outputOffset and never more than outputLength bytes. It
    /// moves the offset forward and shrinks the length, and totalOut only grows.
    /// </summary>
    public byte[] output = null;
    public int outputOffset = 0;
    public int outputLength = 0;
    public long totalOut = 0;

    public string entryName = null;

    /// <summary>
    /// Each init method throws if the other engine already exists, so these methods never create
    /// both. The finish methods null their engine, which lets the stream be initialised in the
    /// other mode afterwards.
    /// </summary>
    internal TreeState deflateEngine = null;
    internal ZlibDecompressor inflateEngine = null;
    /// <summary>
    /// Running Adler-32 value, updated only in ReadFromBuffer and only when the deflate engine asks
    /// for it.
    /// </summary>
    internal long checksum = 0;

    public CompressionStrategy2 strategy;

    ///<summary>
    ///default compression level.
    ///</summary>
    public CompressionLevel4 compressionLevel = CompressionLevel4.Default;

    /// <summary>
    /// Read by the init overloads that take no bits argument.
    /// </summary>
    public int windowBits = 15;

    /// <summary>
    /// DeflaterStream Constructor
    /// </summary>
    public DeflaterStream()
    {
    }

    /// <summary>
    /// DeflaterStream Constructor
    /// </summary>
    /// <param name="Mode">CompressionMode enumeration parameter.</param>
    public DeflaterStream(CompressionMode Mode)
    {
        // Any non-zero init code becomes an exception, so an instance built with a mode always has
        // its engine ready.
        if (Mode == CompressionMode.Compress) // Compress
        {
            if (InitDeflate() != 0)
                throw new CompressionException("Deflate stream can not be initialized.");
        }
        else if (Mode == CompressionMode.Decompress) // Decompress
        {
            if (InitInflate() != 0)
                throw new CompressionException("Inflate stream can not be initialized.");
        }
        else
            throw new CompressionException("Invalid compression mode.");
    }

    internal long GetChecksum()
    {
        return checksum;
    }

    /// <summary>
    /// inflate stream initialisation
    /// </summary>
    /// <returns>zlib return code</returns>
    public int InitInflate()
    {
        return InitInflate(windowBits);
    }

    /// <summary>
    /// inflate stream initialisation
    /// </summary>
    /// <param name="nowrap">true, if the stream not compatible with ZLIB format.</param>
    /// <returns>zlib return code</returns>
    public int InitInflate(bool nowrap)
    {
        return InitInflate(windowBits, nowrap);
    }

    /// <summary>
    /// inflate stream initialisation
    /// </summary>
    /// <param name="bits">Window bits</param>
    /// <returns>zlib return code</returns>
    public int InitInflate(int bits)
    {
        windowBits = bits;
        // The parameterless overload also comes through here, so both use nowrap true.
        return InitInflate(bits, true);
    }

    /// <summary>
    /// inflate stream initialisation
    /// </summary>
    /// <param name="bits">Window bits</param>
    /// <param name="nowrap">not compatible with ZLIB format</param>
    /// <returns>zlib return code</returns>
    public int InitInflate(int bits, bool nowrap)
    {
        windowBits = bits;
        // Only a deflate engine blocks this. An existing inflate engine is replaced by the new
        // one.
        if (deflateEngine != null) throw new CompressionException("Already initialized");
        inflateEngine = new ZlibDecompressor(nowrap);
        return inflateEngine.Initialize(this, bits);
    }

    /// <summary>
    /// Invokes zlib inflate function 
    /// </summary>
    /// <param name="target">target stream</param>
    /// <returns>zlib return code</returns>
    public int Inflate(TargetStream target)
    {
        if (inflateEngine == null)
            throw new CompressionException("Before Inflating,it must init.");
        return inflateEngine.Inflate(target);
    }

    /// <summary>
    /// inflate stream finish
    /// </summary>
    /// <returns>zlib return code</returns>
    public int FinishInflate()
    {
        if (inflateEngine == null)
            throw new CompressionException("Before Inflating,it must init.");
        int r = inflateEngine.ReleaseWindow();
        // Cleared after release, so Inflate and InflateRemaining throw until the stream is
        // initialised again.
        this.inflateEngine = null;
        return r;
    }

    /// <summary>
    /// inflate stream synchronisation
    /// </summary>
    /// <returns>zlib return code</returns>
    public int InflateRemaining()
    {
        if (inflateEngine == null)
            throw new CompressionException("Before Inflating,it must init.");
        return inflateEngine.Sync();
    }

    /// <summary>
    /// deflate stream initialisation
    /// </summary>
    /// <returns>zlib return code</returns>
    public int InitDeflate()
    {
        // Like the parameterless inflate init, this uses nowrap true together with the current
        // compressionLevel and windowBits.
        return InitDeflateCore(true);
    }

    /// <summary>
    /// deflate stream initialisation
    /// </summary>
    /// <param name="level">Compressed level</param>
    /// <returns>zlib return code</returns>
    public int InitDeflate(CompressionLevel4 level)
    {
        compressionLevel = level;
        return InitDeflateCore(true);
    }

    /// <summary>
    /// deflate stream initialisation
    /// </summary>
    /// <param name="level">Compressed level</param>
    /// <param name="nowrap">not compatible with ZLIB format</param>
    /// <returns>zlib return code</returns>
    public int InitDeflate(CompressionLevel4 level, bool nowrap)
    {
        compressionLevel = level;
        return InitDeflateCore(nowrap);
    }

    /// <summary>
    /// deflate stream initialisation
    /// </summary>
    /// <param name="level">Compressed level</param>
    /// <param name="bits">Window bits</param>
    /// <returns>zlib return code</returns>
    public int InitDeflate(CompressionLevel4 level, int bits)
    {
        compressionLevel = level;
        windowBits = bits;
        return InitDeflateCore(true);
    }

    /// <summary>
    /// deflate stream initialisation
    /// </summary>
    /// <param name="level">Compressed level</param>
    /// <param name="bits">Window bits</param>
    /// <param name="nowrap">not compatible with ZLIB format</param>
    /// <returns>zlib return code</returns>
    public int InitDeflate(CompressionLevel4 level, int bits, bool nowrap)
    {
        compressionLevel = level;
        windowBits = bits;
        return InitDeflateCore(nowrap);
    }

    private int InitDeflateCore(bool nowrap)
    {
        // Level, bits and strategy are read from the fields, so every overload must assign them
        // before calling this.
        if (inflateEngine != null)
            throw new CompressionException("Already initialized");
        deflateEngine = new TreeState();
        deflateEngine.bhmk(nowrap);
        return deflateEngine.bhml(this, compressionLevel, windowBits, strategy);
    }

    ///<summary>
    ///Use this function to compress.
    ///</summary>
    ///<param name="target">target stream</param>
    ///<returns>zlib return code</returns>
    public int Deflate(TargetStream target)
    {
        if (deflateEngine == null)
            throw new CompressionException("Before Deflating,it must init.");
        return deflateEngine.bhmq(target);
    }

    /// <summary>
    /// deflate stream finish
    /// </summary>
    /// <returns>zlib return code</returns>
    public int FinishDeflate()
    {
        if (deflateEngine == null)
            throw new CompressionException("Before Deflating,it must init.");
        int r = deflateEngine.bhmn();
        // Cleared after finishing, so Deflate, Flush and DeflateWithFlush throw until the stream
        // is initialised again.
        this.deflateEngine = null;
        return r;
    }

    /// <summary>
    /// Flushes the deflate stream.
    /// </summary>
    public void Flush()
    {
        if (deflateEngine == null)
            throw new CompressionException("Before Deflating,it must init.");
        deflateEngine.bhmm();
    }

    /// <summary>
    /// Changes the deflate parameters.
    /// </summary>
    /// <param name="level">Compressed level</param>
    /// <param name="strategyValue">Compression strategy</param>
    /// <returns>zlib return code</returns>
    public int DeflateWithFlush(CompressionLevel4 level, CompressionStrategy2 strategyValue)
    {
        if (deflateEngine == null)
            throw new CompressionException("Before Deflating,it must init.");
        // The new level and strategy go straight to the engine. The compressionLevel and strategy
        // fields keep their old values and apply only at the next init.
        return deflateEngine.bhmo(level, strategyValue);
    }

    /// <summary>
    /// Sets the dictionary of the active engine.
    /// </summary>
    /// <param name="dictionary">dictionary bytes</param>
    /// <returns>zlib return code</returns>
    public int SetInput(byte[] dictionary)
    {
        // If both engines are set, the inflate engine wins. If neither is set, this throws.
        if (inflateEngine != null)
            return inflateEngine.SetDictionary(dictionary);
        if (deflateEngine != null)
            return deflateEngine.bhmp(dictionary);
        throw new CompressionException(StringDecoder2.GetString(1580212930));
    }

    /// <summary>
    /// Copies pending compressed data to the output buffer.
    /// </summary>
    internal void CopyOutput()
    {
        // Needs an active deflate engine. This copies min(pending, outputLength) bytes: for
        // example, with 100 pending and 40 free, it copies 40 and leaves 60 pending with the read
        // position moved by 40, and a later call with room copies the rest.
        int waiting = deflateEngine.bhjj;
        if (waiting > outputLength)
            waiting = outputLength;
        if (waiting == 0)
            return;

        // Bounds are checked before any copy or counter change, so a failure leaves both buffers
        // and all counters as they were.
        if (deflateEngine.bhjh.Length <= deflateEngine.bhji || output.Length <= outputOffset
            || deflateEngine.bhjh.Length < deflateEngine.bhji + waiting || output.Length < outputOffset + waiting)
            throw new CompressionException(string.Format(StringDecoder2.GetString(1580212991), deflateEngine.bhjh.Length, deflateEngine.bhjj));

        System.Array.Copy((System.Array)deflateEngine.bhjh, deflateEngine.bhji, output, outputOffset, waiting);

        outputOffset += waiting;
        deflateEngine.bhji += waiting;
        totalOut += waiting;
        outputLength -= waiting;
        deflateEngine.bhjj -= waiting;
        // Once everything is drained, the read position returns to 0 so the engine's buffer is
        // refilled from its start.
        if (deflateEngine.bhjj == 0)
            deflateEngine.bhji = 0;
    }

    /// <summary>
    /// Reads input into the given buffer. 
    /// </summary>
    /// <param name="buffer">buffer for the data</param>
    /// <param name="offset">buffer offset</param>
    /// <param name="count">Number of bytes to be read</param>
    /// <returns>Actual amount of bytes read</returns>
    internal int ReadFromBuffer(byte[] buffer, int offset, int count)
    {
        // Reads min(inputCount, count) bytes. For example, with 10 waiting and count 4, it reads
        // 4, leaves 6 and moves inputOffset by 4.
        int waiting = inputCount;
        if (waiting > count)
            waiting = count;
        // With nothing waiting, this returns before touching the engine or the checksum.
        if (waiting == 0)
            return 0;

        inputCount -= waiting;
        // The checksum must run before inputOffset advances, because it covers the same span that
        // is copied next.
        if (deflateEngine.bhmj())
            checksum = AdlerChecksum.UpdateAdler32(checksum, input, inputOffset, waiting);
        System.Array.Copy((System.Array)input, inputOffset, buffer, offset, waiting);

        inputOffset += waiting;
        totalIn += waiting;

        return waiting;
    }
}
