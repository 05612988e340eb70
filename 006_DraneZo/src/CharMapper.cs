internal sealed class CharMapper
{
    /// <summary>
    /// keys must be sorted ascending for the binary search, and values must line up with keys index
    /// by index.
    /// </summary>
    private static int[] keys;
    private static int[] values;

    public static string Normalize(string str)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(str);
        for (int i = 0, length = stringBuilder.Length; i < length; i++)
        {
            // Each replacement is one character for one character, so the indexes into str and the
            // builder stay in step.
            stringBuilder.Replace(str[i], (char)MapChar((int)stringBuilder[i]), i, 1);
        }
        return stringBuilder.ToString();
    }

    private static int MapChar(int ch)
    {
        // A character with no key is returned as it is.
        int idx = System.Array.BinarySearch<int>(keys, ch);
        if (idx < 0)
        {
            return ch;
        }
        return values[idx];
    }
}
