/// <summary>
/// Helpers for coefficients modulo MlweQ = 3329: Montgomery reduction, Barrett-style reduction, a
/// conditional subtraction into range, and a shift by -MlweQ.
/// </summary>
internal static class ModularArithmetic
{
    private const int MlweQ = 3329;

    internal static short ReduceInt(int a)
    {
        unchecked
        {
            // Since 62209 × 3329 ≡ 1 mod 65536, the low 16 bits cancel, leaving a·2^-16 mod MlweQ.
            int t = (short)(a * 62209) * MlweQ;
            t = a - t;
            t >>= 16;
            return (short)t;
        }
    }

    internal static short ReduceShort(short a)
    {
        unchecked
        {
            short t = (short)((20159 * a) >> 26);
            t *= MlweQ;
            return (short)(a - t);
        }
    }

    internal static short Normalize(short a)
    {
        unchecked
        {
            a -= MlweQ;
            a += (short)((a >> 15) & MlweQ);
            return a;
        }
    }

    internal static int Center(short a)
    {
        return a - MlweQ;
    }
}
