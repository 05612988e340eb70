/// <summary>
/// Holds the buffers, positions and counters shared by an inflate or deflate engine, and forwards
/// each operation to whichever engine is active. The caller fills the input and output buffer
/// fields, calls an Initialize overload and then Process repeatedly to inflate, or an
/// InitializeEncoder overload and then Compress to deflate. The caller finishes with End or
/// FinishEncoder. The engines advance offsets and totals through this object, and
/// FlushPendingOutput and ReadOutput do the byte copies on the deflate side. Each forwarding method
/// returns -2 when its engine was never created or has already been ended.
/// </summary>
internal sealed class CompressionStream
{
    public byte[] InputBuffer;

    /// <summary>
    /// Position of the next unread byte in InputBuffer; AvailableInput counts the bytes from there
    /// on.
    /// </summary>
    public int InputOffset;

    public int AvailableInput;

    /// <summary>
    /// Running count of input bytes consumed across all calls.
    /// </summary>
    public long TotalInput;

    public byte[] OutputBuffer;

    public int OutputOffset;

    public int AvailableOutput;

    public long TotalOutput;

    public string Message;

    /// <summary>
    /// Set by the matching initialize call and cleared by its end method, after which calls that
    /// forward to it return -2.
    /// </summary>
    internal DeflateEngine DeflateEngineState;

    internal InflateEngine InflateEngineState;

    internal int LastError;

    /// <summary>
    /// Adler-32 value over the input consumed so far; ReadOutput updates it only when the deflate
    /// engine's NoHeader is 0.
    /// </summary>
    public long CurrentChecksum;

    internal Adler32Checksum ChecksumCalculator = new Adler32Checksum();

    public CompressionStream()
    {
    }

    public int Initialize()
    {
        // Window bits default to 15, the largest zlib window of 32 KiB.
        return Initialize(15);
    }

    public int Initialize(bool noHeader)
    {
        return InitializeInflate(15, noHeader);
    }

    public int Initialize(int windowBits)
    {
        return InitializeInflate(windowBits, false);
    }

    public int InitializeInflate(int windowBits, bool noHeader)
    {
        InflateEngineState = new InflateEngine();
        // A negated window size tells the engine there is no header. Example: noHeader with 15
        // passes -15.
        return InflateEngineState.Initialize(this, noHeader ? (-windowBits) : windowBits);
    }

    public int Process(int flush)
    {
        if (InflateEngineState == null)
        {
            return -2;
        }

        return InflateEngineState.Process(this, flush);
    }

    public int End()
    {
        if (InflateEngineState == null)
        {
            return -2;
        }

        int result = InflateEngineState.End(this);
        // Cleared even when End reports an error, so later calls return -2 instead of reaching the
        // ended engine.
        InflateEngineState = null;
        return result;
    }

    public int ResetStream()
    {
        if (InflateEngineState == null)
        {
            return -2;
        }

        return InflateEngineState.Reset(this);
    }

    public int SetDictionary(byte[] dictionary, int length)
    {
        if (InflateEngineState == null)
        {
            return -2;
        }

        return InflateEngineState.SetDictionary(this, dictionary, length);
    }

    public int InitializeEncoder(int level)
    {
        return InitializeEncoder(level, 15);
    }

    public int InitializeEncoder(int level, bool noHeader)
    {
        return InitializeEncoder(level, 15, noHeader);
    }

    public int InitializeEncoder(int level, int windowBits)
    {
        return InitializeEncoder(level, windowBits, false);
    }

    public int InitializeEncoder(int level, int windowBits, bool noHeader)
    {
        DeflateEngineState = new DeflateEngine();
        return DeflateEngineState.Initialize(this, level, noHeader ? (-windowBits) : windowBits);
    }

    public int Compress(int flush)
    {
        if (DeflateEngineState == null)
        {
            return -2;
        }

        return DeflateEngineState.Compress(this, flush);
    }

    public int FinishEncoder()
    {
        if (DeflateEngineState == null)
        {
            return -2;
        }

        int result = DeflateEngineState.End();
        DeflateEngineState = null;
        return result;
    }

    public int SetParameters(int level, int strategy)
    {
        if (DeflateEngineState == null)
        {
            return -2;
        }

        return DeflateEngineState.SetParameters(this, level, strategy);
    }

    public int SetEncoderDictionary(byte[] dictionary, int length)
    {
        if (DeflateEngineState == null)
        {
            return -2;
        }

        return DeflateEngineState.SetDictionary(this, dictionary, length);
    }

    internal void FlushPendingOutput()
    {
        // Copies as many pending deflate bytes as fit in the output space. Example: 100 pending
        // with 40 available copies 40, leaving 60 pending, the pending offset advanced by 40 and
        // AvailableOutput at 0.
        int count = DeflateEngineState.PendingCount;
        if (count > AvailableOutput)
        {
            count = AvailableOutput;
        }

        if (count != 0)
        {
            System.Buffer.BlockCopy(DeflateEngineState.PendingBuffer, DeflateEngineState.PendingOffset, OutputBuffer, OutputOffset, count);
            OutputOffset += count;
            DeflateEngineState.PendingOffset += count;
            TotalOutput += count;
            AvailableOutput -= count;
            DeflateEngineState.PendingCount -= count;
            if (DeflateEngineState.PendingCount == 0)
            {
                // Once everything is drained, the pending read position goes back to the start of
                // the buffer.
                DeflateEngineState.PendingOffset = 0;
            }
        }
    }

    /// <summary>
    /// Copies up to size bytes of input into buffer. It updates the checksum over those same bytes,
    /// then advances InputOffset and TotalInput. It returns 0 without changing anything when no
    /// input is available or size is 0.
    /// </summary>
    internal int ReadOutput(byte[] buffer, int offset, int size)
    {
        int count = AvailableInput;
        if (count > size)
        {
            count = size;
        }

        if (count == 0)
        {
            return 0;
        }

        AvailableInput -= count;
        if (DeflateEngineState.NoHeader == 0)
        {
            CurrentChecksum = ChecksumCalculator.Update(CurrentChecksum, InputBuffer, InputOffset, count);
        }

        System.Buffer.BlockCopy(InputBuffer, InputOffset, buffer, offset, count);
        InputOffset += count;
        TotalInput += count;
        return count;
    }

    /// <summary>
    /// Drops the buffer and checksum references; the engine fields are left as they are.
    /// </summary>
    public void Release()
    {
        InputBuffer = null;
        OutputBuffer = null;
        Message = null;
        ChecksumCalculator = null;
    }
}
