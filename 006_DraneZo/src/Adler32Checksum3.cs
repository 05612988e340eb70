/// <summary>
/// Computes a running Adler-32 checksum. The incoming value is split into a low sum of bytes and a
/// high sum of those running sums. Both sums are updated per byte and reduced modulo 65521 after
/// each block, then packed back as high &lt;&lt; 16 | low. Pass 1 to start a fresh checksum, and
/// pass a result back in to continue over more data.
/// </summary>
internal sealed class Adler32Checksum3
{
    private static readonly uint Modulus = 65521u;

    /// <summary>
    /// 5552 is the largest block length for which low and high cannot overflow a uint before the
    /// modulo step.
    /// </summary>
    private static readonly int MaxBlockLength = 5552;

    public static uint Update(uint checksum, byte[] buffer, int offset, int length)
    {
        if (buffer == null)
        {
            // A null buffer yields 1, the starting Adler-32 value, whatever checksum was passed
            // in.
            return 1u;
        }

        uint low = checksum & 65535u;
        uint high = (checksum >> 16) & 65535u;
        while (length > 0)
        {
            int block = ((length < MaxBlockLength) ? length : MaxBlockLength);
            length -= block;
            // Unrolled by sixteen bytes; the remainder loop below finishes the block. Offset and
            // length must lie within the buffer, since indexing is direct.
            while (block >= 16)
            {
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                low += (uint)buffer[offset++];
                high += low;
                block -= 16;
            }

            if (block != 0)
            {
                do
                {
                    low += buffer[offset++];
                    high += low;
                }
                while (--block != 0);
            }

            low %= Modulus;
            high %= Modulus;
        }

        // For checksum 1 and the single byte 97, low becomes 98 and high 98, giving 0x00620062.
        return (high << 16) | low;
    }
}
