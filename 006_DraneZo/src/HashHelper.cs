/*
 * Mixes hash codes. Two ints combine as (33 × first) XOR second, and larger counts nest that
 * pairwise step. Sequences start from 17 and fold each item in by multiplying by 23 and XORing.
 * Arithmetic wraps on overflow in the default unchecked context.
 */
using System.Collections.Generic;

internal static class HashHelper
{
  /// <summary>
  /// Calls GetHashCode directly, so a null argument throws.
  /// </summary>
  public static int Combine(object value) => value.GetHashCode();

  public static int Combine(object first, object second)
  {
    return HashHelper.Combine(first.GetHashCode(), second.GetHashCode());
  }

  public static int Combine(int value) => value;

  /// <summary>
  /// Because * and + bind tighter than ^, this equals (first*33) ^ second. For example, 1 and 2
  /// give 33 ^ 2 = 35.
  /// </summary>
  public static int Combine(int first, int second) => first * 32 + first ^ second;

  public static int Combine(int first, int second, int third)
  {
    return HashHelper.Combine(HashHelper.Combine(first, second), third);
  }

  public static int Combine(int first, int second, int third, int fourth)
  {
    // Pairs the last two first and then combines that result with the first two, so the nesting
    // order matters for the value.
    return HashHelper.Combine(first, second, HashHelper.Combine(third, fourth));
  }

  public static int Combine(int first, int second, int third, int fourth, int fifth)
  {
    return HashHelper.Combine(HashHelper.Combine(first, second, third, fourth), fifth);
  }

  public static int Combine(
    int first,
    int second,
    int third,
    int fourth,
    int fifth,
    int sixth)
  {
    return HashHelper.Combine(HashHelper.Combine(first, second, third, fourth), HashHelper.Combine(fifth, sixth));
  }

  public static int Combine(
    int first,
    int second,
    int third,
    int fourth,
    int fifth,
    int sixth,
    int seventh)
  {
    return HashHelper.Combine(HashHelper.Combine(first, second, third, fourth, fifth, sixth), seventh);
  }

  public static int GetSequenceHashCode<T>(this IEnumerable<T> items)
  {
    using (IEnumerator<T> enumerator = items.GetEnumerator())
    {
      // An empty sequence returns 17, and a null item counts as 0. For example, one item with hash
      // 5 gives (17*23) ^ 5 = 391 ^ 5 = 386.
      int hash = 17;
      while (enumerator.MoveNext())
      {
        T current = enumerator.Current;
        hash = hash * 23 ^ (current == null ? 0 : current.GetHashCode());
      }
      return hash;
    }
  }
}
