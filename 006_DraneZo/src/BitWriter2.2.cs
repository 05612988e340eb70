/*
 * Packs variable-width bit fields into a growable byte buffer, each new field placed above the
 * bits already held in a 64-bit register. Call FlushBytes before WriteTo, which copies only
 * completed bytes.
 */
using System.IO;

internal sealed class BitWriter2 : DisposableBase
{
    private long bitBuffer;

    private int position;

    private int bitCount;

    private readonly BufferArray buffer;

    public BitWriter2(int capacity)
    {
        buffer = new BufferArray(capacity);
        position = 0;
    }
    internal IBinaryBuffer GetByteBuffer()
    {
        return buffer;
    }

    public void FlushBytes()
    {
        if (position + 8 > buffer.__n64eb089132e564ee1e3fe61e())
        {
            GrowBuffer();
        }
        // Drains whole bytes from the low end; for example, 11 pending bits write 2 bytes and
        // advance position by 2.
        while (bitCount > 0)
        {
            buffer[position] = (byte)bitBuffer;
            bitBuffer >>= 8;
            bitCount -= 8;
            position++;
        }
        bitCount = 0;
    }

    public void WriteTo(Stream stream)
    {
        // Bits still held in the register are not included here.
        buffer.WriteRange(stream, 0L, position);
    }

    public int GetLength()
    {
        return position + (bitCount + 7) / 8;
    }

    public void WriteBits(int value, int count)
    {
        if (count > 0)
        {
            // Spilling 32 bits once 32 or more are held keeps room for a new field of up to 32
            // bits; for example, at 35 held bits, 32 go out and the next field starts at bit 3.
            if (bitCount >= 32)
            {
                FlushWord();
            }
            // value is not masked, so it must have no bits set at or above count.
            bitBuffer |= (long)(uint)value << bitCount;
            bitCount += count;
        }
    }

    protected override void DisposeManaged()
    {
        base.DisposeManaged();
    }

    private void FlushWord()
    {
        if (position + 4 > buffer.__n64eb089132e564ee1e3fe61e())
        {
            GrowBuffer();
        }

        PixelMath.fyng(buffer, (int)bitBuffer, position);
        position += 4;
        bitBuffer >>= 32;
        bitCount -= 32;
    }
    private void GrowBuffer()
    {
        buffer.evqk(buffer.__n64eb089132e564ee1e3fe61e() + 1024);
    }
}
