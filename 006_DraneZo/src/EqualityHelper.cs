/// <summary>
/// Supplies null-tolerant equality and hashing for objects, where two nulls are equal and null
/// hashes to 0, and bit-pattern equality and hashing for doubles.
/// </summary>
internal sealed class EqualityHelper
{
    public static bool ObjectsEqual(object a, object b)
    {
        if (a == null)
        {
            return b == null;
        }

        if (a == b)
        {
            return true;
        }

        return a.Equals(b);
    }

    public static int HashOf(object a)
    {
        if (a != null)
        {
            return a.GetHashCode();
        }

        return 0;
    }

    public static bool DoublesEqual(double a, double b)
    {
        // Comparing bits makes NaN equal itself but makes 0.0 unequal to -0.0.
        return System.BitConverter.DoubleToInt64Bits(a) == System.BitConverter.DoubleToInt64Bits(b);
    }

    public static int HashDouble(double a)
    {
        long num = System.BitConverter.DoubleToInt64Bits(a);
        return (int)(num ^ (num >> 32));
    }
}
