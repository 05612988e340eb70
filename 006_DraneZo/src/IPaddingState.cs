/// <summary>
/// Four integer edge paddings and a spacing value, each with a getter and setter, plus a string
/// unit.
/// </summary>
internal interface IPaddingState
{
    int GetTop();
    void SetTop(int value);
    int GetLeft();
    void SetLeft(int value);
    int GetBottom();
    void SetBottom(int value);
    int GetRight();
    void SetRight(int value);
    int GetSpacing();
    void SetSpacing(int value);
    string GetUnit();
    void SetUnit(string value);
}
