/*
 * Holds two integer spans, [Start, Start+Length) and [Offset, Offset+OffsetLength), and tests
 * whether a position, or a node's whole object extent, lies in either; SortByEnd orders ranges by
 * the end of the second span through one cached comparison delegate.
 */
using System;
internal sealed class SegmentRange
{
    internal readonly int Start;
    internal readonly int Length;
    internal readonly int Offset;
    internal readonly int OffsetLength;
    internal SegmentRange(int start, int length, int offset, int offsetLength)
    {

        Start = start;

        Length = length;


        Offset = offset;


        OffsetLength = offsetLength;

    }
    /// <summary>
    /// Half-open test: with Start 10 and Length 5, positions 10 to 14 match, and 15 falls through
    /// to the second span.
    /// </summary>
    internal bool Contains(long position)
    {
        if (position >= this.Start && position < this.Start + this.Length)
        {
            return true;
        }
        return position >= (long)this.Offset && position < (long)(this.Offset + this.OffsetLength);
    }
    internal bool ContainsObjectRange(IOutlineNode node)
    {
        FieldItem item = node.GetStyle2();
        if (item == null)
        {
            return false;
        }
        // When dmkr() holds and dmkl() is nonzero, the node reached through index dmkl() is
        // measured instead; a missing collection or style gives false.
        if (item.dmkr() && item.dmkl() != 0)
        {
            IIndexedCollection2 collection = node.__nb59909317382be9567898922().__nb7f097ccc33862c18eb95801(item.dmkl());
            if (collection == null)
            {
                return false;
            }
            node = collection.__n7152585c684008f5e4fc70e2();
            if (node.GetStyle2() == null)
            {
                return false;
            }
        }
        IKeyedCollection keyed = node.__n0b1472755d1322a14e411e84();
        long length;
        if (keyed != null)
        {
            length = keyed.__nde52ac089bff496d33dff209().__nba9003c65f6a8a1cc367e3b2();
        }
        else
        {
            length = node.GetOffset();
        }

        // Both the first position dmkc() and the last, dmkc()+length-1, must be covered, each by
        // either span; e.g. dmkc 100 with length 20 tests 100 and 119.
        return this.Contains(node.GetStyle2().dmkc()) && this.Contains(node.GetStyle2().dmkc() + length - 1L);
    }
    internal int GetEnd()
    {
        return this.Offset + this.OffsetLength;
    }
    internal static void SortByEnd(SegmentRange[] ranges)
    {
        // The delegate is created once and cached; Array.Sort is unstable, so ranges with equal
        // ends may come back in any order.
        Comparison<SegmentRange> comparison = SegmentRange.EndOffsetComparer.CachedComparison;
        if (comparison == null)
        {
            comparison = new Comparison<SegmentRange>(SegmentRange.EndOffsetComparer.Instance.CompareByEnd);
            SegmentRange.EndOffsetComparer.CachedComparison = comparison;
        }
        Array.Sort<SegmentRange>(ranges, comparison);
    }
    [Serializable]
    private sealed class EndOffsetComparer
    {
        public static Comparison<SegmentRange> CachedComparison;
        public static readonly SegmentRange.EndOffsetComparer Instance = new SegmentRange.EndOffsetComparer();
        internal int CompareByEnd(SegmentRange first, SegmentRange second)
        {
            return (first.Offset + first.OffsetLength).CompareTo(second.Offset + second.OffsetLength);
        }
    }
}
