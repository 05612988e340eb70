/*
 * Computes an Adler-32 checksum incrementally: the caller passes the previous checksum and a byte
 * range and gets the updated value back, so data can be fed in pieces starting from the seed 1.
 */
using Aspose.Diagram;

internal sealed class Adler32
{
    public Adler32()
    {
    }

    #region Adler Checksum

    // largest prime smaller than 65536
    static private readonly uint BASE = 65521;

    // NMAX is the largest n such that 255n(n+1)/2 + (n+1)(BASE-1) <= 2^32-1
    static private readonly int NMAX = 5552;

    /// <summary>
    /// A null buffer returns the seed 1 whatever adler holds; a length of zero or less returns
    /// adler unchanged.
    /// </summary>
    static public uint ComputeAdler32(uint adler, byte[] bufferData, int start, int length)
    {
        uint s1;
        uint s2;
        int n = NMAX;

        if (bufferData == null)
        {
            // This is initial
            return 1;
        }

        s1 = adler & 0xffff;
        s2 = (adler >> 16) & 0xffff;
        int i = start;

        while (length > 0)
        {
            // Blocks of at most NMAX bytes keep s2 within 32 bits before the modulo; a length of
            // 6000 runs one 5552-byte block, then 448.
            int k = length < n ? length : n;
            length -= k;
            while (k >= 16)
            {
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                s1 += bufferData[i++]; s2 += s1;
                k -= 16;
            }
            if (k != 0)
            {
                do
                {
                    s1 += bufferData[i++]; s2 += s1;
                }
                while (--k != 0);
            }
            s1 %= BASE;
            s2 %= BASE;
        }
        // s2 fills the high half and s1 the low; the byte 97 from seed 1 gives s1 = 98 and s2 =
        // 98, so 0x00620062.
        return (s2 << 16) | s1;
    }

    #endregion
}
