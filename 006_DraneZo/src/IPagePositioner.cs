/// <summary>
/// Page cursor with Reset, Move by a delta that returns an int, a position, a page count, and
/// setters for index, offset and limit.
/// </summary>
internal interface IPagePositioner
{
    void Reset();
    int Move(int delta);
    int GetPosition();
    int GetPageCount();
    void SetPageIndex(int index);
    void SetPageIndex();
    void SetOffset(int offset);
    void SetLimit(int limit);
    int GetSize();
    string GetLabel();
}
