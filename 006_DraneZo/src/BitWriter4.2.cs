/*
 * Packs bits into bytes, most significant bit first, and writes each byte to the stream once it is
 * full. Call Flush after the last bit to write a partial byte.
 */
using System.IO;

internal sealed class BitWriter4
{
    private Stream stream;

    private byte current = (byte)0;

    private byte bitCount = (byte)0;

    public BitWriter4(Stream stream)
    {
        this.stream = stream;
    }

    public void WriteBit(byte bit)
    {
        // Only the lowest bit of the argument is used. It lands at position 7 - bitCount, so the
        // bits 1, 0, 1 followed by Flush write 0xA0.
        current = (byte)(((int)current) | ((bit & 1) << 7 - this.bitCount));
        bitCount++;
        if (!(this.bitCount == 8))
        {
            return;
        }

        this.Flush();
    }

    public void Flush()
    {
        if (!(this.bitCount != 0))
        {
            return;
        }

        stream.WriteByte(this.current);
        current = (byte)0;
        bitCount = 0;
    }
}
