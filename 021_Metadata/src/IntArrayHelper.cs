/// <summary>
/// Compares two int arrays element by element: the same reference or both null counts as equal,
/// while one null or differing lengths counts as unequal.
/// </summary>
internal static class IntArrayHelper
{
  public static bool ArrayEquals(int[] x, int[] y)
  {
    if (x == y)
      return true;
    if (x == null || y == null || x.Length != y.Length)
      return false;
    for (int index = 0; index < x.Length; ++index)
    {
      if (x[index] != y[index])
        return false;
    }
    return true;
  }
}
