/*
 * Wraps an output stream so that every byte written is compressed by a CompressionStream encoder
 * and sent to the base stream in chunks of up to 4192 bytes. Write feeds the caller's buffer to
 * the encoder and drains its output in a loop. FinishStream drains whatever the encoder still
 * holds and then flushes. ReleaseEncoder then frees the encoder. Calls must follow that order:
 * after ReleaseEncoder the encoder field is null, so a later Write or FinishStream would
 * dereference null. Reading and seeking are not supported, and Read and Seek just return 0.
 */
using System.IO;

internal sealed class CompressingStream : Stream
{
    public CompressingStream(Stream baseStream, int level, bool noHeader)
    {
        this.baseStream = baseStream;
        this.encoder.InitializeEncoder(level, noHeader);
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
            return 0L;
        }
    }

    public override long Position
    {
        get
        {
            return 0L;
        }
        set
        {
            this.position = value;
        }
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (count == 0)
        {
            return;
        }
        this.encoder.InputBuffer = buffer;
        this.encoder.InputOffset = offset;
        this.encoder.AvailableInput = count;
        // Each pass gives the encoder the whole 4192-byte buffer and writes only the part it
        // filled. The loop repeats while input remains or the buffer came back full, because a
        // full buffer means more output may be waiting. For example, 10000 input bytes that
        // compress to 5000 bytes take at least two passes: 4192 bytes, then 808.
        do
        {
            this.encoder.OutputBuffer = this.outputBuffer;
            this.encoder.OutputOffset = 0;
            this.encoder.AvailableOutput = 4192;
            if (this.encoder.Compress(this.flushMode) != 0)
            {
                throw new IOException("deflating: " + this.encoder.Message);
            }
            this.baseStream.Write(this.outputBuffer, 0, 4192 - this.encoder.AvailableOutput);
        }
        while (this.encoder.AvailableInput > 0 || this.encoder.AvailableOutput == 0);
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        return 0L;
    }

    public override void SetLength(long value)
    {
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        return 0;
    }

    public override void Flush()
    {
        this.baseStream.Flush();
    }

    public override void WriteByte(byte value)
    {
        this.singleByte[0] = value;
        this.Write(this.singleByte, 0, 1);
    }

    public void FinishStream()
    {
        int status;
        do
        {
            this.encoder.OutputBuffer = this.outputBuffer;
            this.encoder.OutputOffset = 0;
            this.encoder.AvailableOutput = 4192;
            // Uses flush mode 4 instead of the flushMode field, and accepts status 1 as well as 0
            // before it stops.
            status = this.encoder.Compress(4);
            if (status != 1 && status != 0)
            {
                throw new IOException("deflating: " + this.encoder.Message);
            }
            if (4192 - this.encoder.AvailableOutput > 0)
            {
                this.baseStream.Write(this.outputBuffer, 0, 4192 - this.encoder.AvailableOutput);
            }
        }
        while (this.encoder.AvailableInput > 0 || this.encoder.AvailableOutput == 0);
        this.Flush();
    }

    public void ReleaseEncoder()
    {
        if (this.encoder == null)
        {
            return;
        }
        this.encoder.FinishEncoder();
        this.encoder.Release();
        this.encoder = null;
    }

    protected int flushMode;

    private long position;

    protected Stream baseStream;

    protected CompressionStream encoder = new CompressionStream();

    protected byte[] outputBuffer = new byte[4192];

    private byte[] singleByte = new byte[1];
}
