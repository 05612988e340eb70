/// <summary>
/// Sets a range of byte, float or char array elements to one value, clipped at the array's end, and
/// compares float arrays element by element.
/// </summary>
internal sealed class ArrayHelper2
{
    /// <summary>
    /// A length-5 array with start 3 and count 10 gets only indices 3 and 4 set, and a count of
    /// zero or less sets nothing.
    /// </summary>
    public static void Fill(byte[] array, int start, int count, byte value)
    {
        for (int index = start; index < (start + count) && index < array.Length; index++)
        {
            array[index] = value;
        }
    }
    public static void Fill(float[] array, int start, int count, float value)
    {
        for (int index = start; index < (start + count) && index < array.Length; index++)
        {
            array[index] = value;
        }
    }
    public static void Fill(char[] array, int start, int count, char value)
    {
        for (int index = start; index < (start + count) && index < array.Length; index++)
        {
            array[index] = value;
        }
    }
    public static bool ArraysEqual(float[] first, float[] second)
    {
        // The same reference, including both being null, counts as equal.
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
        for (int index = 0; index < first.Length; index++)
        {
            // Float comparison makes a NaN element unequal even to itself.
            if (first[index] != second[index])
            {
                return false;
            }
        }
        return true;
    }
}
