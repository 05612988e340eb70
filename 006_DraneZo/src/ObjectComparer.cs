/*
 * Null-tolerant equality and hashing helpers for objects and for doubles.
 */
using System;


internal sealed class ObjectComparer
{
    public static bool AreEqual(object obj, object otherObj)
    {
        return (object)obj == null ? otherObj == null : obj == otherObj || obj.Equals(otherObj);
    }

    public static int HashOf(object obj)
    {
        return obj == null ? 0 : obj.GetHashCode();
    }

    public static bool AreEqual(double d1, double d2)
    {
        // Comparing raw bits makes NaN equal NaN and makes 0.0 differ from -0.0.
        return BitConverter.DoubleToInt64Bits(d1) == BitConverter.DoubleToInt64Bits(d2);
    }

    public static int HashOf(double d)
    {
        long longDouble = BitConverter.DoubleToInt64Bits(d);
        // The high and low 32 bits are folded together: 1.0 is 0x3FF0000000000000, which gives
        // 0x3FF00000.
        return (int)(longDouble ^ (longDouble >> 32));
    }
}
