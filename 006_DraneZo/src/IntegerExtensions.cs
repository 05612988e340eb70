/// <summary>
/// v &amp; (v - 1) clears the lowest set bit, so the result is zero for powers of two and also for
/// 0.
/// </summary>
internal static class IntegerExtensions
{
    public static bool IsPowerOfTwo(this int v)
    {
        return (v & (v - 1)) == 0;
    }
}
