/// <summary>
/// Get and set pairs for left, top, right and bottom ints, an int z-index and a string name.
/// </summary>
internal interface IMarginSet
{
    int GetLeft();
    void SetLeft(int value);
    int GetTop();
    void SetTop(int value);
    int GetRight();
    void SetRight(int value);
    int GetBottom();
    void SetBottom(int value);
    int GetZIndex();
    void SetZIndex(int value);
    string GetName();
    void SetName(string name);
}
