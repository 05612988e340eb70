/// <summary>
/// Outline node with a count, a style source, a fixed flag, and Merge, which combines an entry
/// array under MergeOptions into one OutlineEntry.
/// </summary>
internal interface IOutlineNode
{
    int GetCount();

    INumericSource GetStyle();

    OutlineEntry Merge(OutlineEntry[] entries, MergeOptions options);

    bool IsFixed();
}
