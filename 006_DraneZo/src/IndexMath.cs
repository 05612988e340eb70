/*
 * Clamps an index into 0 to count minus one; a count of 0 yields -1.
 */
using System;

internal sealed class IndexMath
{
    private static int Clamp(int index, int count)
    {
        index = Math.Max(index, 0);
        return Math.Min(index, count - 1);
    }
}
