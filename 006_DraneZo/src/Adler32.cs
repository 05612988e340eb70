/// <summary>
/// Computes a running Adler-32 checksum over a byte range. The low 16 bits of the value hold the
/// byte sum, and the high 16 bits hold the sum of those sums, both kept modulo 65521. A checksum
/// can be continued across calls by passing the previous result back in. A fresh one starts from 1,
/// which is also the value returned for a null buffer.
/// </summary>
internal sealed class Adler32
{
    private static int modulus = 65521;

    private static int maxBlockLength = 5552;

    internal static long Update(long adler, byte[] buffer, int index, int len)
    {
        if (buffer == null)
        {
            return 1L;
        }
        // Split the incoming value back into its two running sums, so a checksum can resume where
        // an earlier call stopped.
        long num = adler & 0xFFFF;
        long num2 = (adler >> 16) & 0xFFFF;
        while (len > 0)
        {
            // Bytes are summed in blocks of at most 5552 before reducing, which keeps both sums
            // bounded between reductions. Nothing here checks bounds, so index plus len must lie
            // inside buffer.
            int num3 = ((len < maxBlockLength) ? len : maxBlockLength);
            len -= num3;
            // Sixteen bytes per pass, each adding its value to the first sum and then the new
            // first sum to the second; the loop below handles the remaining 0 to 15 bytes.
            while (num3 >= 16)
            {
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num += (buffer[index++] & 0xFF);
                num2 += num;
                num3 -= 16;
            }
            if (num3 != 0)
            {
                do
                {
                    num += (buffer[index++] & 0xFF);
                    num2 += num;
                }
                while (--num3 != 0);
            }
            num %= modulus;
            num2 %= modulus;
        }
        // For a start value of 1 and the single byte 0x61, the low sum is 98 and the high sum is
        // 98, giving 0x00620062.
        return (num2 << 16) | num;
    }
}
