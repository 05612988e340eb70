internal interface IRangeComparer
{
    /// <summary>
    /// Only start and end are given; this signature does not fix whether end is inclusive.
    /// </summary>
    bool Overlaps(int start, int end);
}
