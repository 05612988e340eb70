using System.Collections.Generic;

/// <summary>
/// Orders fragments by the URY value of their bounds, smallest first.
/// </summary>
internal sealed class AntOrderComparer : IComparer<TextFragmentBase>
{
    /// <summary>
    /// Compare specific item by another item.
    /// </summary>
    public int Compare(TextFragmentBase a, TextFragmentBase b)
    {
        // Throws if either argument is null; equal values return 0, so their order depends on the
        // sort used.
        return a.GetBounds().URY.CompareTo(b.GetBounds().URY);
    }
}
