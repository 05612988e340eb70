/*
 * Computes an Adler-32 checksum over a byte range, continuing from a running value so a long
 * stream can be checksummed in pieces. The two 16-bit sums are unpacked from the incoming value,
 * added up block by block with a modulo reduction after each block, and packed back together with
 * the second sum in the high half.
 */
using System.Xml.Schema;

internal sealed class ChecksumCalculator
{
    public ChecksumCalculator()
    {
    }

    /// <summary>
    /// 65521, the largest prime below 2^16; both sums are reduced modulo this value.
    /// </summary>
    private static readonly uint Base = 0xfff1;
    /// <summary>
    /// 5552 bytes is the longest run that can be summed before the second sum could overflow 32
    /// bits. That is why reduction can wait until the end of each block.
    /// </summary>
    private static readonly int MaxBlockLength = 0x15b0;
    public static uint ComputeChecksum(uint adler, byte[] buf, int index, int len)
    {
        // A null buffer returns 1, the Adler-32 starting value, and ignores the running value
        // passed in.
        if (buf == null)
        {
            return 1;
        }
        uint num = adler & 0xffff;
        uint num2 = (adler >> 0x10) & 0xffff;
        while (len > 0)
        {
            // Splits the input into blocks of at most 5552 bytes. For example, len 6000 is
            // processed as a 5552-byte block and then a 448-byte block.
            int num3 = (len < MaxBlockLength) ? len : MaxBlockLength;
            len -= num3;
            // Unrolled to 16 bytes per pass; the do-while below handles the remaining 1 to 15
            // bytes of the block.
            while (num3 >= 0x10)
            {
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num += buf[index++];
                num2 += num;
                num3 -= 0x10;
            }
            if (num3 != 0)
            {
                do
                {
                    num += buf[index++];
                    num2 += num;
                }
                while (--num3 != 0);
            }
            // Reduces after every block, not every byte, keeping both sums below Base before the
            // next block starts.
            num = num % Base;
            num2 = num2 % Base;
        }
        return ((num2 << 0x10) | num);
    }
}
