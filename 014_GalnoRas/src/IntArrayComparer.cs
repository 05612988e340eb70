/// <summary>
/// Compares two int arrays by value.
/// </summary>
internal static class IntArrayComparer
{
    public static bool AreEqual(int[] first, int[] second)
    {
        // The same reference, including two nulls, counts as equal, while exactly one null does
        // not.
        if (first == second)
        {
            return true;
        }
        if (first == null || second == null)
        {
            return false;
        }
        if (first.Length != second.Length)
        {
            return false;
        }
        // Elements are compared in order, and the first mismatch returns false.
        for (int i = 0; i < first.Length; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }
        return true;
    }
}
