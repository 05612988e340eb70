internal sealed partial class CompressionStream : System.IO.Stream
{
    /// <summary>
    /// Deflate/inflate engine, created by EnsureZStream on the first Read or Write. Each call
    /// points its input and output windows at either the caller's array or Buffer.
    /// </summary>
    protected internal DeflateState ZStream;
    protected internal FlushMode FlushMode;
    protected internal CompressionFormat2 Format;
    protected internal CompressionMode2 Options;
    protected internal ChunkTransform CompressionSettings;
    protected internal bool LeaveOpen;
    /// <summary>
    /// Working array from GetWorkingBuffer. Write uses it as the engine's output before copying to
    /// InnerStream; Read uses it as the engine's input, filled from InnerStream.
    /// </summary>
    protected internal byte[] Buffer;
    protected internal System.IO.Stream InnerStream;
    protected internal ChunkSink ZState;
    /// <summary>
    /// Stays null unless the format is GZIP, so the checksum updates in Write and Read are skipped
    /// for other formats.
    /// </summary>
    private Crc32Calculator crc;
    protected internal string FileName;
    protected internal string Comment;
    protected internal System.DateTime ModificationTime;
    protected internal int HeaderLength;
    /// <summary>
    /// Set once InnerStream.Read returns 0; after that Read never refills from InnerStream again.
    /// </summary>
    private bool endOfInput;
    /// <summary>
    /// The first Read or Write moves the stream out of Initialized and fixes its direction, so a
    /// later call in the other direction throws.
    /// </summary>
    protected internal CompressionStream.EngineMode State = CompressionStream.EngineMode.Initialized;
    protected internal int BufferSize = 16384;
    protected internal byte[] SingleByteBuffer = new byte[1];
    public CompressionStream(System.IO.Stream baseStream, CompressionMode2 mode, ChunkTransform writerVersion, CompressionFormat2 format, bool preserveZlibStream)
    {
        FlushMode = FlushMode.NoFlush;
        this.InnerStream = baseStream;
        this.LeaveOpen = preserveZlibStream;
        this.Options = mode;
        this.Format = format;
        CompressionSettings = writerVersion;
        // The early return leaves crc null for every non-GZIP format.
        if (format != CompressionFormat2.GZIP)
            return;
        crc = new Crc32Calculator();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (crc != null)
            crc.Update(buffer, offset, count);
        if (State == CompressionStream.EngineMode.Initialized)
            State = CompressionStream.EngineMode.Writing;
        else if (State != CompressionStream.EngineMode.Writing)
            throw new CompressionException("must not have code here");
        // A zero-length write returns only after the state switch, so it still fixes the stream's
        // direction to Writing.
        if (count == 0)
            return;
        EnsureZStream().InputBuffer = buffer;
        ZStream.NextIn = offset;
        ZStream.AvailableBytesIn = count;
        var done = false;
        // Each pass resets the output window to the whole Buffer, runs one engine step and writes
        // what it produced. For example, a 16384-byte Buffer with 1000 bytes left free writes
        // 15384 bytes.
        do
        {
            ZStream.OutputBuffer = GetWorkingBuffer();
            ZStream.NextOut = 0;
            ZStream.AvailableBytesOut = Buffer.Length;
            var num = this.IsCompressing() ? ZStream.Deflate(FlushMode) : ZStream.Inflate(FlushMode);
            // Result codes 0 and 1 continue; any other code throws with the engine's message.
            if (num != 0 && num != 1)
                throw new CompressionException((this.IsCompressing() ? "Deflate" : "Inflate") + " error: " + "after method " + (ZStream.Message));
            InnerStream.Write(Buffer, 0, Buffer.Length - ZStream.AvailableBytesOut);
            // A full output buffer may mean more output is pending, so the loop stops only once
            // all input is consumed and some output space was left unused.
            done = ZStream.AvailableBytesIn == 0 && ZStream.AvailableBytesOut != 0;
            if (Format == CompressionFormat2.GZIP && !this.IsCompressing())
                done = ZStream.AvailableBytesIn == 8 && ZStream.AvailableBytesOut != 0;
        }
        while (!done);
    }
    public override void Flush()
    {
        // Only the inner stream is flushed; the engine is not driven with any flush mode here.
        this.InnerStream.Flush();
    }
    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
        throw new System.NotSupportedException();
    }
    public override void SetLength(long value)
    {
        this.InnerStream.SetLength(value);
    }
    public override int Read(byte[] buffer, int offset, int count)
    {
        if (State == CompressionStream.EngineMode.Initialized)
        {
            if (!this.InnerStream.CanRead)
                throw new CompressionException("Cannot read using this stream");
            State = CompressionStream.EngineMode.Reading;
            // Zero available input makes the first loop pass refill Buffer from InnerStream.
            EnsureZStream().AvailableBytesIn = 0;
            if (Format == CompressionFormat2.GZIP)
            {
                HeaderLength = ReadGzipHeader();
                // A header length of 0 ends reading at once with 0 bytes returned.
                if (HeaderLength == 0)
                    return 0;
            }
        }
        if (State != CompressionStream.EngineMode.Reading)
            throw new CompressionException("No reading");
        if (count == 0)
            return 0;
        if (endOfInput && IsCompressing())
            return 0;
        if (buffer == null)
            throw new System.ArgumentNullException(nameof(buffer));
        if (count < 0)
            throw new System.ArgumentOutOfRangeException(nameof(count));
        if (offset < buffer.GetLowerBound(0))
            throw new System.ArgumentOutOfRangeException(nameof(offset));
        if (offset + count > buffer.GetLength(0))
            throw new System.ArgumentOutOfRangeException(nameof(offset));
        var b = 0;
        // Engine output goes directly into the caller's array at offset, with count bytes of room.
        ZStream.OutputBuffer = buffer;
        ZStream.NextOut = offset;
        ZStream.AvailableBytesOut = count;
        ZStream.InputBuffer = GetWorkingBuffer();
        do
        {
            // Buffer is refilled only after the engine has consumed all of the previous input.
            if (ZStream.AvailableBytesIn == 0 && !endOfInput)
            {
                ZStream.NextIn = 0;
                ZStream.AvailableBytesIn = InnerStream.Read(Buffer, 0, Buffer.Length);
                if (ZStream.AvailableBytesIn == 0)
                    endOfInput = true;
            }
            b = this.IsCompressing() ? ZStream.Deflate(FlushMode) : ZStream.Inflate(FlushMode);
            // Code -5 after input has ended is treated as end of data.
            if (endOfInput && b == -5)
                return 0;
            if (b != 0 && b != 1)
                throw new CompressionException(string.Format("{0} error: "+"method={1}"+" {2}"+"", this.IsCompressing() ? "Deflate" : "Inflate", (object) b, (object) ZStream.Message));
            // Stops when input ended or the engine returned 1 without producing any output in this
            // call.
            if ((endOfInput || b == 1) && ZStream.AvailableBytesOut == count)
                break;
        }
        while (ZStream.AvailableBytesOut > 0 && !endOfInput && b == 0);
        if (ZStream.AvailableBytesOut > 0)
        {
            // When compressing after the input has ended, a Finish step fills the caller's
            // remaining space with the final output.
            if (endOfInput && this.IsCompressing())
            {
                b = ZStream.Deflate(FlushMode.Finish);
                if (b != 0 && b != 1)
                    throw new CompressionException(string.Format("Flush error: "+"method={0}"+" {1}"+"", (object) b, (object) ZStream.Message));
            }
        }
        // Bytes produced equal the requested space minus what is left. For example, count 4096
        // with 96 left returns 4000.
        var num = count - ZStream.AvailableBytesOut;
        crc?.Update(buffer, offset, num);
        return num;
    }
    public override bool CanRead => InnerStream.CanRead;
    public override bool CanSeek => this.InnerStream.CanSeek;
    public override bool CanWrite => this.InnerStream.CanWrite;
    public override long Length => InnerStream.Length;
    public override long Position
    {
        get
        {
            throw new System.NotSupportedException();
        }
        set
        {
            throw new System.NotSupportedException();
        }
    }
    /// <summary>
    /// Read and Write compare State against these values; only Initialized lets either direction
    /// start.
    /// </summary>
    protected internal enum EngineMode
    {
        Initialized = 2,
        Reading = 1,
        Writing = 0,
    }
}
