/// <summary>
/// Computes an Adler-32 checksum over buffer[offset..offset+length), continuing from a previous
/// value. The low 16 bits of that value hold s1, the running byte sum, and the high 16 bits hold
/// s2, the running sum of s1. Bytes are summed in chunks of at most 5552, the standard bound before
/// reduction is needed. Each chunk uses a 16-way unrolled loop and a byte-by-byte tail, then both
/// sums are reduced modulo the prime 65521. A null buffer yields 1, the Adler-32 start value.
/// Example: Update(1, {97}, 0, 1) gives s1 = 98, s2 = 98 and result 0x00620062.
/// </summary>
internal sealed class Adler32
{
    private static int Modulus = 65521;
    private static int MaxBlock = 5552;
    internal static long Update(long adler, byte[] buffer, int offset, int length)
    {
        if (buffer == null)
        {
            return 1L;
        }
        long s1 = adler & 65535L;
        long s2 = adler >> 16 & 65535L;
        while (length > 0)
        {
            int count = length < MaxBlock ? length : MaxBlock;
            length -= count;
            for (; count >= 16; count -= 16)
            {
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
                s1 += buffer[offset++] & 255;
                s2 += s1;
            }
            if (count != 0)
            {
                int remaining;
                do
                {
                    s1 += buffer[offset++] & 255;
                    s2 += s1;
                    remaining = count - 1;
                    count = remaining;
                } while (remaining != 0);
            }
            s1 %= Modulus;
            s2 %= Modulus;
        }
        return s2 << 16 | s1;
    }
}
