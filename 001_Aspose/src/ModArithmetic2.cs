/// <summary>
/// Reduces integers by the modulus 8380417. ReduceWide cancels the low 32 bits with a multiple of
/// the modulus and then shifts, ReduceNarrow subtracts a rounded quotient, and AddModulusIfNegative
/// lifts negative results into range.
/// </summary>
internal sealed class ModArithmetic2
{
    public static int ReduceWide(long value)
    {
        int factor = (int)(value * 58728449L);
        return (int)(value - factor * 8380417L >> 32);
    }

    public static int ReduceNarrow(int value)
    {
        int quotient = value + 4194304 >> 23;
        return value - quotient * 8380417;
    }

    public static int AddModulusIfNegative(int value)
    {
        return value + (value >> 31 & 8380417);
    }
}
