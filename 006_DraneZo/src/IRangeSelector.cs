/// <summary>
/// Range contract with a settable int start and end, a containment test that returns an int, and
/// text for a given range.
/// </summary>
internal interface IRangeSelector : IPageCursor
{
    int GetStart();
    void SetStart(int start);
    int GetEnd();
    void SetEnd(int end);
    int Contains(int position);
    string GetRange(int start, int end);
}
