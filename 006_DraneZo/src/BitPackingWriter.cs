/*
 * Packs variable-width codes, least significant bit first, into a buffer. The buffer is sent in
 * blocks of up to 255 data bytes, each led by a length byte, and a zero byte ends the sequence.
 * WriteBits fills the buffer and sends each full block. Finish restores the initial code size,
 * sends the last partial block and any leftover bits, writes the trailer and completes the sink.
 */
using System;

internal partial class BitPackingWriter : CodeStreamWriter
{
    protected BitPackingWriter(ByteSink a, int b, int c, EncodingOptions d, int e, PixelReader f, int g) : base(b, d, e, f, g)
    {
        blockOffset = 1;
        if (a == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(989961963));
        }

        output = a;
        // c reserves leading bytes before the data; with c = 1 the buffer is 256 bytes, data fills
        // indexes 1 to 255, and index 0 takes the length.
        blockOffset = c;
        buffer = new byte[255 + blockOffset];
        position = blockOffset;
        bufferCapacity = buffer.Length;
    }

    protected byte[] GetBuffer()
    {
        return buffer;
    }

    protected ByteSink GetOutputStream()
    {
        return output;
    }

    public override void Finish(int a)
    {
        base.Finish(a);
        SetCodeSize(GetInitialCodeSize());
        if (position != blockOffset)
        {
            // Leftover bits go into the current block as one more byte when there is room;
            // otherwise the full block is sent and the byte follows as its own block.
            if (bitCount > 0)
            {
                if (position < bufferCapacity)
                {
                    buffer[position++] = (byte)(bitAccumulator & 0xFF);
                    WriteHeader(position - blockOffset);
                }
                else
                {
                    WriteHeader(position - blockOffset);
                    FlushRemainingBits();
                }
            }
            else
            {
                WriteHeader(position - blockOffset);
            }
        }
        else if (bitCount > 0)
        {
            FlushRemainingBits();
        }

        WriteTrailer();
        output.Complete(a);
    }

    protected override void WriteBits(int a)
    {
        a &= GetCodeMask();
        // A code goes in above the pending bits: with 3 bits waiting and a 9-bit code, bitCount
        // becomes 12, one byte is stored and 4 bits stay pending.
        bitAccumulator |= a << bitCount;
        bitCount += GetCodeSize();
        while (bitCount >= 8)
        {
            if (position < bufferCapacity)
            {
                buffer[position++] = (byte)(bitAccumulator & 0xFF);
                bitAccumulator >>= 8;
                bitCount -= 8;
            }
            else
            {
                // A full buffer is sent before the loop retries the pending byte, so with
                // blockOffset 1 every such block carries exactly 255 data bytes.
                WriteHeader(position - blockOffset);
                position = blockOffset;
            }
        }
    }

    protected virtual void WriteHeader(int a)
    {
        buffer[0] = (byte)a;
        output.Write(buffer, a + 1);
    }

    protected virtual void WriteTrailer()
    {
        // The single zero byte is a length-zero block, which marks the end of the block sequence.
        output.Write(new byte[1], 1);
    }

    private void FlushRemainingBits()
    {
        byte[] f;
        if (blockOffset > 0)
        {
            f = new byte[2];
            f[0] = 1;
            f[1] = (byte)(bitAccumulator & 0xFF);
        }
        else
        {
            f = new byte[1];
            f[0] = (byte)(bitAccumulator & 0xFF);
        }

        output.Write(f, f.Length);
    }
}
