internal partial class BitWriter2 : BitStreamBase
{
    /// <summary>
    /// Returns the live block buffer itself, not a copy, so a derived writer sees bytes that
    /// WriteRow has not yet sent.
    /// </summary>
    protected byte[] GetBuffer()
    {
        return buffer;
    }

    protected BufferWriter GetSink()
    {
        return sink;
    }

    /// <summary>
    /// Finishes the stream. After base.ccer and ccfe(fouj()), any stored bytes and a last partial
    /// byte are sent as length-prefixed blocks. Prepare then writes the closing zero byte, and only
    /// after that does the sink receive value through bxhx.
    /// </summary>
    public override void ccer(int value)
    {
        base.ccer(value);
        ccfe(fouj());
        if (bufferPosition != reservedBytes)
        {
            if (bitCount != 0)
            {
                // The partial byte joins the open block only while there is room. Otherwise the
                // full block goes out first and FlushBits sends the leftover bits as a block of
                // their own.
                if (bufferPosition < bufferLimit)
                {
                    buffer[bufferPosition++] = (byte)bitBuffer;
                    WriteRow(bufferPosition - reservedBytes);
                }
                else
                {
                    WriteRow(bufferPosition - reservedBytes);
                    FlushBits();
                }
            }
            else
            {
                WriteRow(bufferPosition - reservedBytes);
            }
        }
        else if (bitCount != 0)
        {
            FlushBits();
        }

        Prepare();
        sink.bxhx(value);
    }

    /// <summary>
    /// The buffer holds reservedBytes header bytes plus up to 255 data bytes, and writing starts
    /// just after the header. For example, reserved 1 gives a 256-byte array with the position at
    /// 1.
    /// </summary>
    protected BitWriter2(BufferWriter writer, int baseSize, int reserved, DecoderMode mode, int baseLimit, ColorMap colorMap, int baseFlags) : base(baseSize, mode, baseLimit, colorMap, baseFlags)
    {
        reservedBytes = 1;
        if (writer == null) throw new System.ArgumentNullException(StringTable.ypf(1422853727));
        sink = writer;
        reservedBytes = reserved;
        buffer = new byte[255 + reservedBytes];
        bufferPosition = reservedBytes;
        bufferLimit = buffer.Length;
    }

    /// <summary>
    /// Packs codes least significant bit first. The masked code is ORed in above the bitCount
    /// pending bits, and each whole byte moves into the block. Example: 5 pending bits plus a 9-bit
    /// code make 14, so one byte is stored and 6 bits remain.
    /// </summary>
    protected override void ajip(int code)
    {
        code &= foup();
        bitBuffer |= code << bitCount;
        bitCount += foun();
        while (bitCount >= 8)
            if (bufferPosition < bufferLimit)
            {
                buffer[bufferPosition++] = (byte)bitBuffer;
                bitBuffer >>= 8;
                bitCount -= 8;
            }
            else
            {
                // A full block is sent before the byte is stored. The loop then runs again with
                // the position back at the end of the header, so no bits are lost.
                WriteRow(bufferPosition - reservedBytes);
                bufferPosition = reservedBytes;
            }
    }

    /// <summary>
    /// Puts the data length in byte 0 and sends length + 1 bytes. For example, 255 data bytes go
    /// out as 256 bytes that start with 255.
    /// </summary>
    protected virtual void WriteRow(int length)
    {
        buffer[0] = (byte)length;
        sink.bgsl(buffer, length + 1);
    }

    protected virtual void Prepare()
    {
        // A new byte[1] holds zero, so this sends one zero byte, which ccer writes after the last
        // data block.
        sink.bgsl(new byte[1], 1);
    }

    private void FlushBits()
    {
        byte[] block;
        // With a header, the leftover bits go out as a two-byte block whose prefix is 1. Without a
        // header, the single byte is sent bare.
        if (reservedBytes > 0)
        {
            block = new byte[2];
            block[0] = 1;
            block[1] = (byte)bitBuffer;
        }
        else
        {
            block = new byte[1];
            block[0] = (byte)bitBuffer;
        }

        sink.bgsl(block, block.Length);
    }
}
