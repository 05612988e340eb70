/*
 * Provides a read-only stream that decompresses data from BaseStream through a CompressionStream,
 * refilling a 4192-byte input buffer when it runs dry. When a BufferedReader exists and
 * readerEnabled is true, Read and ReadByte delegate to it. Execute turns that delegation off and
 * Finish turns it back on, so in between these methods inflate directly even when a reader exists.
 * Length and Position report 0, seeking does nothing, and writes are ignored.
 */
using System.IO;

internal sealed partial class InflaterStream2 : Stream, IOperationHandler
{
    protected CompressionStream InflateState = new CompressionStream();
    /// <summary>
    /// Defaults to 0 and is passed unchanged to every Process call.
    /// </summary>
    protected int FlushMode;
    protected byte[] InputBuffer = new byte[4192];
    protected Stream BaseStream;
    private bool inputExhausted;
    private long position;
    private BufferedReader bufferedReader;
    private ErrorMode errorMode;
    private byte[] singleByte = new byte[1];
    private bool readerEnabled = true;

    public InflaterStream2(Stream strm, bool inflateWrapper, int compressFormat, int compression, int windowBits, int strategy)
    {
        this.BaseStream = strm;
        this.InflateState.Initialize(inflateWrapper);
        this.InflateState.InputBuffer = this.InputBuffer;
        this.InflateState.InputOffset = 0;
        this.InflateState.AvailableInput = 0;
        // A compressFormat of 1 means no buffered reader, so reads always inflate directly.
        if (compressFormat != 1)
        {
            this.bufferedReader = new BufferedReader(this, compressFormat, compression, windowBits, strategy);
            return;
        }
        this.bufferedReader = null;
    }

    public InflaterStream2(Stream strm, bool inflateWrapper)
    {
        this.BaseStream = strm;
        this.InflateState.Initialize(inflateWrapper);
        this.InflateState.InputBuffer = this.InputBuffer;
        this.InflateState.InputOffset = 0;
        this.InflateState.AvailableInput = 0;
    }

    internal void SetErrorMode(ErrorMode what)
    {
        this.errorMode = what;
    }

    public override bool CanRead
    {
        get
        {
            return true;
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
            return false;
        }
    }

    public override long Length
    {
        get
        {
            return 0;
        }
    }

    public override long Position
    {
        get
        {
            return 0;
        }
        set
        {
            this.position = value;
        }
    }

    public override void Write(byte[] array, int offset, int count)
    {
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        return 0;
    }

    public override void SetLength(long value)
    {
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (this.bufferedReader != null && this.readerEnabled)
        {
            return this.bufferedReader.bedf(buffer, offset, count);
        }
        if (count == 0)
        {
            return 0;
        }
        // Inflation writes straight into the caller's buffer; produced bytes are count minus the
        // remaining AvailableOutput.
        this.InflateState.OutputBuffer = buffer;
        this.InflateState.OutputOffset = offset;
        this.InflateState.AvailableOutput = count;
        int err;
        do
        {
            // The buffer is refilled only after all input has been consumed, and a 0-byte read
            // from the base marks the input exhausted for good.
            if (this.InflateState.AvailableInput == 0 && !this.inputExhausted)
            {
                this.InflateState.InputOffset = 0;
                this.InflateState.AvailableInput = this.BaseStream.Read(this.InputBuffer, 0, 4192);
                if (this.InflateState.AvailableInput == 0)
                {
                    this.InflateState.AvailableInput = 0;
                    this.inputExhausted = true;
                }
            }
            err = this.InflateState.Process(this.FlushMode);
            // A -5 result once input is exhausted makes Read return -1, which ReadByte treats as
            // end of data.
            if (this.inputExhausted && err == -5)
            {
                return -1;
            }
            // Results other than 0 and 1 are errors. In Default mode they throw IOException with
            // the inflater's message; in other modes they return whatever bytes were produced.
            if (err != 0 && err != 1)
            {
                if (this.errorMode == ErrorMode.Default)
                {
                    throw new IOException(StringTable5.Lookup(-844230604) + this.InflateState.Message);
                }
                return count - this.InflateState.AvailableOutput;
            }
            // When nothing was produced and the input is exhausted or Process returned 1, Read
            // returns 0.
            if ((this.inputExhausted || err == 1) && this.InflateState.AvailableOutput == count)
            {
                return 0;
            }
        }
        while (this.InflateState.AvailableOutput == count && err == 0);
        return count - this.InflateState.AvailableOutput;
    }

    public override void Flush()
    {
        this.BaseStream.Flush();
    }

    public override void WriteByte(byte value)
    {
    }

    /// <summary>
    /// Close is empty, so closing this stream leaves BaseStream open.
    /// </summary>
    public override void Close()
    {
    }

    public override int ReadByte()
    {
        if (this.bufferedReader != null && this.readerEnabled)
        {
            return this.bufferedReader.bedg();
        }
        if (this.Read(this.singleByte, 0, 1) <= 0)
        {
            return -1;
        }
        // Masking yields a value from 0 to 255, which stays apart from the -1 end marker.
        return this.singleByte[0] & 0xFF;
    }

    public void Execute()
    {
        this.readerEnabled = false;
    }

    public void Finish()
    {
        this.readerEnabled = true;
    }
}
