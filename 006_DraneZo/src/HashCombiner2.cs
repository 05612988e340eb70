using System.Collections.Generic;

/// <summary>
/// Mixes hash codes with a multiply-by-33-and-XOR step and builds the larger overloads from the
/// smaller ones. Sequences are hashed with a separate fold that starts at 17 and multiplies by 23.
/// </summary>
internal static class HashCombiner2
{
    /// <summary>
    /// Calls GetHashCode directly, so a null argument throws, here and in the two-object overload.
    /// </summary>
    public static int Combine(object obj) => obj.GetHashCode();

    public static int Combine(object o1, object o2)
    {
        return Combine(o1.GetHashCode(), o2.GetHashCode());
    }

    public static int Combine(int hCode) => hCode;

    /// <summary>
    /// Computes hCode * 33 XOR hCode1, wrapping on overflow in the default unchecked context; for
    /// example Combine(1, 2) gives 33 ^ 2 = 35.
    /// </summary>
    public static int Combine(int hCode, int hCode1) => ((hCode << 5) + hCode) ^ hCode1;

    public static int Combine(int hCode, int hCode1, int hCode2) => Combine(Combine(hCode, hCode1), hCode2);

    /// <summary>
    /// Pairs are combined first and then combined together, so the result differs from folding the
    /// four values left to right.
    /// </summary>
    public static int Combine(int hCode, int hCode1, int hCode2, int hCode3) => Combine(Combine(hCode, hCode1), Combine(hCode2, hCode3));

    public static int Combine(int hCode, int hCode1, int hCode2, int hCode3, int hCode4) => Combine(Combine(hCode, hCode1, hCode2, hCode3), hCode4);

    public static int Combine(
      int hCode,
      int hCode1,
      int hCode2,
      int hCode3,
      int hCode4,
      int hCode5)
    {
        return Combine(Combine(hCode, hCode1), Combine(hCode2, hCode3), Combine(hCode4, hCode5));
    }
    public static int Combine(
      int hCode,
      int hCode1,
      int hCode2,
      int hCode3,
      int hCode4,
      int hCode5,
      int hCode6)
    {
        return Combine(Combine(hCode, hCode1, hCode2, hCode3, hCode4, hCode5), hCode6);
    }

    /// <summary>
    /// An empty sequence returns 17 and a null element counts as 0; one element with hash 5 gives
    /// (17 * 23) ^ 5 = 391 ^ 5 = 386.
    /// </summary>
    public static int GetSequenceHash<T>(this IEnumerable<T> enumerable)
    {
        int num1 = 17;
        using (IEnumerator<T> enumerator = enumerable.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                T current = enumerator.Current;
                int num2 = num1 * 23;
                int num3;

                if (current == null)
                {
                    num3 = 0;
                }
                else
                {
                    num3 = current.GetHashCode();
                }

                num1 = num2 ^ num3;
            }
        }

        return num1;
    }
}
