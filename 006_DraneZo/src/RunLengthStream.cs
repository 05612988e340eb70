/*
 * Encodes bytes in PackBits style. Each byte waits in lastByte until the next byte shows whether
 * it extends a repeat run or joins the 128-entry literal buffer. Reset runs only once and is
 * called by Close; it drains pending state and writes the 128 end marker, so A A A B becomes 254 A
 * 0 B 128.
 */
using System.IO;

internal sealed class RunLengthStream : StreamBase, IByteSink2, IResettable2
{
    private bool finished;
    private int literalCount;
    private int lastByte;
    private int runLength;
    private int[] literals = new int[128];

    public RunLengthStream(Stream stream) : base(stream)
    {
        finished = false;
        literalCount = 0;
        lastByte = -1;
        runLength = 1;
    }

    public override void WriteByte(int value)
    {
        value &= 255;
        if (lastByte >= 0)
        {
            if (value == lastByte)
            {
                // Pending literals go out before the run, which keeps the output in input order.
                FlushLiterals();
                runLength++;
                // A run is capped at 128, which encodes as the header 257 - 128 = 129.
                if (runLength >= 128)
                {
                    FlushRun();
                    return;
                }
            }
            else if (runLength > 1)
            {
                FlushRun();
            }
            else
            {
                // The earlier byte was not repeated, so it becomes a literal.
                literals[literalCount] = lastByte;
                literalCount++;
                if (literalCount >= 128)
                {
                    FlushLiterals();
                }
            }
        }

        lastByte = value;
    }

    public void Reset()
    {
        if (!finished)
        {
            finished = true;
            // A lone pending byte moves to the literals, while a pending run is written by
            // FlushRun.
            if (runLength == 1 && lastByte >= 0)
            {
                literals[literalCount] = lastByte;
                literalCount++;
                lastByte = -1;
            }

            FlushRun();
            FlushLiterals();
            base.WriteByte(128);
            Flush();
            if (cebc is IResettable2 inner)
            {
                inner.Reset();
            }
        }
    }

    public override void Close()
    {
        Reset();
        base.Close();
    }

    private void FlushLiterals()
    {
        if (literalCount > 0)
        {
            // A header from 0 to 127 means 1 to 128 literal bytes follow.
            base.WriteByte(literalCount - 1);
            for (int i = 0; i < literalCount; i++)
            {
                base.WriteByte(literals[i]);
            }
        }

        literalCount = 0;
    }

    private void FlushRun()
    {
        if (runLength > 1)
        {
            base.WriteByte(257 - runLength);
            base.WriteByte(lastByte);
            lastByte = -1;
        }

        runLength = 1;
    }
}
