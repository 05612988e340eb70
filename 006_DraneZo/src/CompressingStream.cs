/*
 * A write-only stream that passes the bytes written to it through a CompressionStream and forwards
 * each chunk of output to the wrapped stream. Each Write points the compressor at the caller's
 * data and drains it through the shared 4192-byte buffer. Finish drains the remaining output with
 * mode 4 and then flushes. ReleaseCompressor tears the compressor down and clears the field. Read,
 * Seek and Length return zero, and SetLength does nothing.
 */
using System.IO;

internal sealed class CompressingStream : Stream
{
    private long position;
    protected Stream baseStream;
    protected CompressionStream compressor = new CompressionStream();
    protected int flushMode = 0;
    protected byte[] buffer = new byte[4192];
    private byte[] singleByte = new byte[1];

    public CompressingStream(Stream stream, int level, bool noHeader)
    {
        baseStream = stream;
        // The level and header flag are handed to the compressor once, before any data is written.
        compressor.decv(level, noHeader);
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
            position = value;
        }
    }

    public override void Write(byte[] data, int offset, int count)
    {
        // A zero count skips the compressor entirely, so an empty write sends nothing to the base
        // stream.
        if (count != 0)
        {
            compressor.decc = data;
            compressor.decd = offset;
            compressor.dece = count;
            bool more;
            do
            {
                // Each pass resets the output window to the full buffer. The bytes produced are
                // 4192 minus the space left, so 1000 bytes left means 3192 bytes are written.
                compressor.decg = buffer;
                compressor.dech = 0;
                compressor.deci = 4192;
                int result = compressor.InflateSome(flushMode);
                if (result != 0)
                {
                    throw new IOException(StringDecoder2.GetString(1581235454) + compressor.deck);
                }

                baseStream.Write(buffer, 0, 4192 - compressor.deci);
                // The loop runs again while input remains, or when the buffer was filled
                // completely, since a full buffer is taken to mean more output may follow.
                more = compressor.dece > 0 || compressor.deci == 0;
            } while (more);
        }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        return 0L;
    }

    public override void SetLength(long value)
    {
    }

    public override int Read(byte[] data, int offset, int count)
    {
        return 0;
    }

    public override void Flush()
    {
        baseStream.Flush();
    }

    public override void WriteByte(byte value)
    {
        singleByte[0] = value;
        Write(singleByte, 0, 1);
    }

    public void Finish()
    {
        bool more;
        do
        {
            compressor.decg = buffer;
            compressor.dech = 0;
            compressor.deci = 4192;
            // Finishing accepts result 1 as well as 0. Any other code throws, with compressor.deck
            // appended to the message.
            int result = compressor.InflateSome(4);
            if (result != 1 && result != 0)
            {
                throw new IOException(StringDecoder2.GetString(1581235454) + compressor.deck);
            }

            // A pass that produced nothing does not write to the base stream.
            if (4192 - compressor.deci > 0)
            {
                baseStream.Write(buffer, 0, 4192 - compressor.deci);
            }

            more = compressor.dece > 0 || compressor.deci == 0;
        } while (more);
        Flush();
    }

    public void ReleaseCompressor()
    {
        // After the first call the field is null, so later calls do nothing. Write and Finish need
        // the compressor, so they must not be called after this.
        if (compressor != null)
        {
            compressor.EndInflate();
            compressor.Release();
            compressor = null;
        }
    }
}
