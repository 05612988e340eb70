/// <summary>
/// Keeps a copy of the last array stored, identified by a checksum.
/// </summary>
internal sealed class ArrayCache
{
    /// <summary>
    /// This is a checksum of the array.
    /// </summary>
    private ulong checksum;

    /// <summary>
    /// Type passed at construction.
    /// </summary>
    private int type;

    /// <summary>
    /// Cached array.
    /// </summary>
    private double[] doubleCache;

    /// <summary>
    /// Cached array.
    /// </summary>
    private byte[] byteCache;

    /// <summary>
    /// Constructor
    /// </summary>
    internal ArrayCache(int type)
    {
      // The type is stored but not read by the members shown.
      this.type = type;
    }

    /// <summary>
    /// Checks if the required array is already cached. If it is, it copies the array into
    /// the supplied target array, and returns <see langword="true" />.
    /// </summary>
    /// <param name="sum">The array check sum to be tested.</param>
    /// <param name="value"> The target cache array.</param>
    /// <returns><see langword="true" /> if the value is cached, otherwise <see langword="false" />.</returns>
    internal bool TryGet(ulong sum, double[] value)
    {
      // A hit needs a matching checksum and a stored array. The copy runs over value.Length, so a
      // target longer than the stored array throws.
      if (sum == checksum && doubleCache is not null)
      {
        for (int i = 0; i < value.Length; ++i)
        {
          value[i] = doubleCache[i];
        }

        return true;
      }

      return false;
    }

    /// <summary>
    /// Caches the supplied array.
    /// </summary>
    /// <param name="sum">The checksum identifying the array.</param>
    /// <param name="value">The array.</param>
    internal void Store(ulong sum, double[] value)
    {
      // The buffer is sized by the first store only. A later longer array overflows it and throws
      // partway through, after the checksum has already changed.
      if (doubleCache == null)
      {
        doubleCache = new double[value.Length];
      }

      // The checksum is shared by the double and byte arrays, so storing one kind changes whether
      // the other one hits.
      checksum = sum;
      for (int i = 0; i < value.Length; ++i)
      {
        doubleCache[i] = value[i];
      }
    }

    /// <summary>
    /// The byte form of TryGet above follows the same rules: a checksum match and a stored array,
    /// with the copy running over the target's length.
    /// </summary>
    internal bool TryGet(ulong sum, byte[] value)
    {
      if (sum == checksum && byteCache is not null)
      {
        for (int i = 0; i < value.Length; ++i)
        {
          value[i] = byteCache[i];
        }

        return true;
      }

      return false;
    }

    /// <summary>
    /// Caches the supplied array.
    /// </summary>
    /// <param name="sum">The checksum identifying the array.</param>
    /// <param name="value">The array.</param>
    internal void Store(ulong sum, byte[] value)
    {
      if (byteCache == null)
      {
        byteCache = new byte[value.Length];
      }

      checksum = sum;
      for (int i = 0; i < value.Length; ++i)
      {
        byteCache[i] = value[i];
      }
    }
}
