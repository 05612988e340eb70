/// <summary>
/// Extends IReader with a range test and a search that updates a caller's position by ref, stopping
/// at a limit.
/// </summary>
internal interface IBoundaryCheck
    : IReader
{
    bool IsWithin(RangeValue range);

    bool TryLocate(RangeValue range, ref int position, int limit);
}
