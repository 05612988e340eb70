/// <summary>
/// Holds a PivotFieldSet, a PivotCacheSheetSource built from its absg, and a zero-filled count
/// array of the requested length.
/// </summary>
internal sealed class ConsolidationItem
{
    internal int[] Counts;
    internal PivotCacheSheetSource Window;
    [FieldFlagAttribute] internal PivotFieldSet Source;
    internal ConsolidationItem(PivotFieldSet source, int count)
    {
        Source = source; Window = new PivotCacheSheetSource(source.absg); Counts = new int[count];
    }
}
