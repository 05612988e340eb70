/*
 * Collects input bytes into a fixed-size buffer and passes them to the cipher's Decode only in
 * whole buffers. Any partial remainder is carried across calls in buffer and bufferedCount. Each
 * transform method returns the count Decode reports, which is zero while bytes are still being
 * gathered.
 */
using System;

internal sealed class BlockBuffer2
{
    internal byte[] buffer;

    internal int bufferedCount;

    internal ICipherTransform cipher;

    public BlockBuffer2(ICipherTransform cipher, int size)
    {
        this.cipher = cipher;
        // The buffer size must be a whole multiple of the cipher's encode ratio.
        if (size % cipher.GetEncodeRatio() != 0)
        {
            throw new ArgumentException(StringTable.Get(-301657553));
        }
        buffer = new byte[size];
    }

    public int TransformByte(byte value, byte[] output, int outputOffset)
    {
        int written = 0;
        buffer[bufferedCount++] = value;
        if (bufferedCount == buffer.Length)
        {
            written = cipher.Decode(buffer, 0, buffer.Length, output, outputOffset);
            bufferedCount = 0;
        }
        return written;
    }

    public int TransformBlock(byte[] input, int inputOffset, int length, byte[] output, int outputOffset)
    {
        if (length < 0)
        {
            throw new ArgumentException(StringTable.Get(-301825212));
        }
        int written = 0;
        // Example with a 16-byte buffer already holding 10 bytes and 40 new bytes: 6 complete the
        // buffer and are decoded, 32 more are decoded straight from the input, and the last 2 are
        // kept for later.
        int free = buffer.Length - bufferedCount;
        if (length >= free)
        {
            Array.Copy(input, inputOffset, buffer, bufferedCount, free);
            written += cipher.Decode(buffer, 0, buffer.Length, output, outputOffset);
            bufferedCount = 0;
            length -= free;
            inputOffset += free;
            // At this point written holds only the first Decode's count, so the direct decode
            // writes its output right after it.
            outputOffset += written;
            int whole = length - length % buffer.Length;
            written += cipher.Decode(input, inputOffset, whole, output, outputOffset);
            length -= whole;
            inputOffset += whole;
        }
        if (length != 0)
        {
            Array.Copy(input, inputOffset, buffer, bufferedCount, length);
            bufferedCount += length;
        }
        return written;
    }
}
