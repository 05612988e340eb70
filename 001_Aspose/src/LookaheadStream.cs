/*
 * Wraps a record stream and holds one byte ahead in nextByte, so a zero can be seen before it is
 * handed out. In pass-through mode a zero lookahead ends the stream: ConsumeEnd requires the
 * following byte to be zero too, throws IOException otherwise, then sets nextByte to -1 and calls
 * FinishStream. SetPassThrough applies that check as soon as pass-through is switched on.
 */
using System.Diagnostics;
using System.IO;

internal sealed class LookaheadStream : StreamSourceBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int nextByte;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool passThrough = true;

    internal LookaheadStream(Stream aesRecord, int recLen)
        : base(aesRecord, recLen)
    {
        // Construction consumes one byte, or two when the first is zero, and an empty stream
        // throws EndOfStreamException here.
        nextByte = ReadNextByte();
        if (nextByte == 0)
        {
            ConsumeEnd();
        }
    }

    internal void SetPassThrough(bool skip)
    {
        passThrough = skip;
        if (passThrough && nextByte == 0)
        {
            ConsumeEnd();
        }
    }

    private void ConsumeEnd()
    {
        if (ReadNextByte() != 0)
        {
            throw new IOException(StringTable.xjd(-301969461));
        }
        nextByte = -1;
        FinishStream();
    }

    public override int Read(byte[] buffer, int offset, int length)
    {
        if (passThrough || length <= 1)
        {
            return base.Read(buffer, offset, length);
        }
        if (nextByte < 0)
        {
            return 0;
        }
        // Outside pass-through, the held byte goes first and the rest is read straight into the
        // buffer. For example, length 10 yields the held byte plus up to 9 read bytes, after which
        // a new byte is held.
        int count = baseStream.Read(buffer, offset + 1, length - 1);
        if (count <= 0)
        {
            throw new EndOfStreamException();
        }
        buffer[offset] = (byte)nextByte;
        nextByte = ReadNextByte();
        return count + 1;
    }

    public override int ReadByte()
    {
        if (nextByte < 0 || (passThrough && nextByte == 0))
        {
            if (nextByte == 0)
            {
                ConsumeEnd();
            }
            return -1;
        }
        int result = nextByte;
        nextByte = ReadNextByte();
        return result;
    }

    private int ReadNextByte()
    {
        int value = baseStream.ReadByte();
        if (value < 0)
        {
            throw new EndOfStreamException();
        }
        return value;
    }
}
