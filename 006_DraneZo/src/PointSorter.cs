/*
 * Sorts path-node lists by the X or Y coordinate of their locations through List.Sort. Each
 * comparer returns -1, 0 or 1 from the sign of the float difference and throws ArgumentException
 * for a null node. SortByX can sort a sub-range, while SortByY always sorts the whole list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class PointSorter
{
    private sealed class XComparer : IComparer<PathNode2>
    {
        public int Compare(PathNode2 first, PathNode2 second)
        {
            PathNode2 other = second;
            if (first == null || other == null)
            {
                throw new ArgumentException(StringDecoder2.GetString(1580687661));
            }
            PointF pointF = first.GetLocation();
            PointF pointF2 = other.GetLocation();
            // If the difference is NaN, neither test holds, so the pair compares as equal. For
            // example, X values 3 and 5 give -2 and return -1.
            float num = pointF.X - pointF2.X;
            if (num < 0f)
            {
                return -1;
            }
            if (num > 0f)
            {
                return 1;
            }
            return 0;
        }
    }

    private sealed class YComparer : IComparer<PathNode2>
    {
        public int Compare(PathNode2 first, PathNode2 second)
        {
            PathNode2 other = second;
            if (first == null || other == null)
            {
                throw new ArgumentException(StringDecoder2.GetString(1580687661));
            }
            PointF pointF = first.GetLocation();
            PointF pointF2 = other.GetLocation();
            float num = pointF.Y - pointF2.Y;
            if (num < 0f)
            {
                return -1;
            }
            if (num > 0f)
            {
                return 1;
            }
            return 0;
        }
    }

    internal static void SortByX(List<PathNode2> nodes)
    {
        // Covers the whole list, from index 0 for Count elements.
        SortByX(nodes, 0, nodes.Count);
    }

    internal static void SortByX(List<PathNode2> nodes, int index, int count)
    {
        IComparer<PathNode2> comparer = new XComparer();
        // List.Sort is not stable, so nodes with equal X may change their relative order.
        nodes.Sort(index, count, comparer);
    }

    internal static void SortByY(List<PathNode2> nodes)
    {
        IComparer<PathNode2> comparer = new YComparer();
        nodes.Sort(comparer);
    }
}
