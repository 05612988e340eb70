/*
 * Returns a small width value for an integer code. Codes up to 255 and codes 1424 to 1791 are read
 * directly from arrays. Any other code goes through a binary search of sorted range starts, and a
 * code outside every range returns 1.
 */
using System;

internal sealed class WidthTable3
{
    private static byte[] lowWidths;
    private static byte[] midWidths;
    private static int[] rangeStarts;
    private static int[] rangeEnds;
    private static byte[] rangeWidths;

    public static int Lookup(int code)
    {
        if (code <= 255)
        {
            return lowWidths[code];
        }
        if (code >= 1424 && code <= 1791)
        {
            return midWidths[code - 1424];
        }
        return Lookup(code, rangeStarts, rangeEnds, rangeWidths);
    }

    private static int Lookup(int code, int[] starts, int[] ends, byte[] widths)
    {
        int index = Array.BinarySearch<int>(starts, code);
        if (index >= 0)
        {
            return widths[index];
        }
        // Converts the complement into the insertion point. For example, with starts [10, 20] and
        // ends [15, 25], code 12 gives 1, so it is checked against ends[0] and gets widths[0],
        // while code 17 gets 1.
        index = -(index + 1);
        if (index == 0)
        {
            return 1;
        }
        if (code <= ends[index - 1])
        {
            return widths[index - 1];
        }
        return 1;
    }
}
