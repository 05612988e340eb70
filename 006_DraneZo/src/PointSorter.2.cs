/*
 * Sorts lists of layout items in place by the X or Y of their positions, using List.Sort with
 * private comparers. The X sort can be limited to a subrange.
 */
using System;
using System.Collections.Generic;
sealed class PointSorter
{
    internal static void SortByX(List<LayoutItem3> items)
    {
        SortByX(items, 0, items.Count);
    }
    internal static void SortByX(List<LayoutItem3> items, int index, int count)
    {
        IComparer<LayoutItem3> comparer = new XComparer();
        // List.Sort is unstable, so items with equal X may swap order. index and count must lie
        // within the list.
        items.Sort(index, count, comparer);
    }
    internal static void SortByY(List<LayoutItem3> items)
    {
        IComparer<LayoutItem3> comparer = new YComparer();
        items.Sort(comparer);
    }
    private sealed class YComparer : IComparer<LayoutItem3>
    {
        public int Compare(LayoutItem3 first, LayoutItem3 second)
        {
            // Null items throw, and List.Sort passes this on wrapped in InvalidOperationException.
            if (first == null || second == null)
            {
                throw new ArgumentException(StringTable5.Lookup(-844708648));
            }
            // Only the sign of the float difference matters: Y 2.5 against 4 gives -1.5 and so -1.
            // A NaN coordinate yields 0, which makes it equal to everything.
            float difference = first.GetPosition().Y - second.GetPosition().Y;
            if (difference < 0)
            {
                return -1;
            }
            else if (difference > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
    private sealed class XComparer : IComparer<LayoutItem3>
    {
        public int Compare(LayoutItem3 first, LayoutItem3 second)
        {
            if (first == null || second == null)
            {
                throw new ArgumentException(StringTable5.Lookup(-844708648));
            }
            float difference = first.GetPosition().X - second.GetPosition().X;
            if (difference < 0)
            {
                return -1;
            }
            else if (difference > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
