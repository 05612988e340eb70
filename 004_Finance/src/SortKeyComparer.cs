/*
 * Orders CellRange2 objects ascending by glw, then by gly when glw ties, and returns 0 only when
 * both fields are equal.
 */
using System;

/// <summary><b>internal</b>This class compares cell ranges by their two sort keys</summary>
internal sealed class SortKeyComparer : System.Collections.IComparer
{
    public SortKeyComparer()
    {
    }

    int System.Collections.IComparer.Compare(Object x, Object y)
    {
        // Both arguments must be CellRange2: other types throw InvalidCastException, and null
        // throws on field access.
        CellRange2 xRange = (CellRange2)x;
        CellRange2 yRange = (CellRange2)y;
        if (xRange.glw > yRange.glw)
        {
            return 1;
        }
        else if (xRange.glw < yRange.glw)
        {
            return -1;
        }
        else if (xRange.gly > yRange.gly)
        {
            return 1;
        }
        else if (xRange.gly < yRange.gly)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}
