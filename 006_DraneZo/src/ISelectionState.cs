/// <summary>
/// Tracks a selection's index, start, end, depth and label, with reset and offset shifting.
/// </summary>
internal interface ISelectionState
{
    void Reset();
    int Shift(int offset);
    int GetLeft();
    int GetIndex();
    void SetIndex(int index);
    void SetIndex();
    void SetStart(int start);
    void SetEnd(int end);
    int GetDepth();
    string GetLabel();
}
