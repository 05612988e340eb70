/*
 * Sorts annotations ascending by the URY value of their bounds.
 */
using System.Collections.Generic;

internal sealed class UryComparer : IComparer<Annotation2>
{
    public int Compare(Annotation2 x, Annotation2 y)
    {
        return x.GetBounds().URY.CompareTo(y.GetBounds().URY);
    }
}
