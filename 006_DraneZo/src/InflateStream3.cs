/*
 * Read-only stream that inflates compressed data pulled from a base stream, optionally passing the
 * output through a PredictorDecoder2. Input is read in 4192-byte chunks into a buffer shared with
 * the DeflateState2, and each Read resets the state's output fields. When a predictor exists, Read
 * and ReadByte go to it, and the predictor is given this stream. Begin and End toggle
 * predictorEnabled, so calls made in between reach the raw inflate path. Seek, SetLength and the
 * write methods do nothing.
 */
using System.IO;

internal sealed partial class InflateStream3 : Stream, IScopeControl
{
    protected int flushMode;

    protected Stream baseStream;

    private bool endOfInput;

    private long position;

    private PredictorDecoder2 predictor;

    private bool predictorEnabled = true;

    private ErrorHandling errorHandling;

    protected DeflateState2 state = new DeflateState2();

    protected byte[] buffer = new byte[4192];

    private byte[] singleByte = new byte[1];

    public override bool CanRead => true;

    public override bool CanSeek => false;

    public override bool CanWrite => false;

    public override long Length => 0L;

    public override long Position
    {
        get
        {
            return 0L;
        }
        set
        {
            position = value;
        }
    }

    public InflateStream3(Stream stream, bool noWrap)
    {
        baseStream = stream;
        state.InflateInitWithMode(noWrap);
        state.InputBuffer = buffer;
        state.InputOffset = 0;
        state.AvailableIn = 0;
    }

    public InflateStream3(Stream stream, bool noWrap, int predictorType, int colors, int bitsPerComponent, int columns)
    {
        baseStream = stream;
        state.InflateInitWithMode(noWrap);
        state.InputBuffer = buffer;
        state.InputOffset = 0;
        state.AvailableIn = 0;
        // A predictor type of 1 creates no predictor, so every read goes straight to the inflate
        // path.
        if (predictorType != 1)
        {
            predictor = new PredictorDecoder2(this, predictorType, colors, bitsPerComponent, columns);
        }
        else
        {
            predictor = null;
        }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        return 0L;
    }

    public override void SetLength(long value)
    {
    }

    public override int Read(byte[] target, int offset, int count)
    {
        if (predictor != null && predictorEnabled)
        {
            return predictor.ReadBytes(target, offset, count);
        }
        if (count == 0)
        {
            return 0;
        }
        state.OutputBuffer = target;
        state.OutputOffset = offset;
        state.AvailableOut = count;
        int num;
        do
        {
            // Refills only after the previous chunk is fully consumed; a base-stream read of 0
            // sets endOfInput, and the base stream is not read again after that.
            if (state.AvailableIn == 0 && !endOfInput)
            {
                state.InputOffset = 0;
                state.AvailableIn = baseStream.Read(buffer, 0, 4192);
                if (state.AvailableIn == 0)
                {
                    state.AvailableIn = 0;
                    endOfInput = true;
                }
            }
            num = state.Inflate(flushMode);
            // Once input has run out, a -5 result ends the read with however many bytes were
            // produced so far.
            if (endOfInput && num == -5)
            {
                return count - state.AvailableOut;
            }
            if (num != 0 && num != 1 && num != 0 && num != 1)
            {
                // Other result codes throw only when error handling is Throw; otherwise the
                // partial count is returned.
                if (errorHandling == ErrorHandling.Throw)
                {
                    throw new IOException(StringDecoder2.GetString(1581235362) + state.dncy);
                }
                return count - state.AvailableOut;
            }
            if (endOfInput || num == 1)
            {
                // When input is finished or the result is 1, producing no bytes returns 0 to mark
                // the end of the stream.
                if (state.AvailableOut == count)
                {
                    return 0;
                }
            }
        }
        while (state.AvailableOut == count && num == 0);
        // The loop exits as soon as any byte is produced, so a read can return fewer than count
        // bytes.
        return count - state.AvailableOut;
    }

    public override void Write(byte[] source, int offset, int count)
    {
    }

    public override void Flush()
    {
        baseStream.Flush();
    }

    public override void WriteByte(byte value)
    {
    }

    public override int ReadByte()
    {
        if (predictor != null && predictorEnabled)
        {
            return predictor.ReadDecodedByte();
        }
        // Reuses the one-byte buffer, and a zero-length read is reported as -1.
        if (Read(singleByte, 0, 1) == 0)
        {
            return -1;
        }
        return singleByte[0] & 0xFF;
    }

    internal void SetErrorHandling(ErrorHandling value)
    {
        errorHandling = value;
    }

    public void Begin()
    {
        predictorEnabled = false;
    }

    public void End()
    {
        predictorEnabled = true;
    }
}
