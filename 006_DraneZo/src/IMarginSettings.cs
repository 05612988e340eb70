/// <summary>
/// Integer top, right, bottom, left and indent values plus a string label, each with its own getter
/// and setter.
/// </summary>
internal interface IMarginSettings
{
    int GetTop();
    void SetTop(int value);
    int GetRight();
    void SetRight(int value);
    int GetBottom();
    void SetBottom(int value);
    int GetLeft();
    void SetLeft(int value);
    int GetIndent();
    void SetIndent(int value);
    string GetLabel();
    void SetLabel(string value);
}
