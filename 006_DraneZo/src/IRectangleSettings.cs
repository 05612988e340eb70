/// <summary>
/// Getter and setter pairs for integer left, top, right and bottom edges, an integer depth, and a
/// string label.
/// </summary>
internal interface IRectangleSettings
{
    int GetLeft();
    void SetLeft(int value);
    int GetTop();
    void SetTop(int value);
    int GetRight();
    void SetRight(int value);
    int GetBottom();
    void SetBottom(int value);
    int GetDepth();
    void SetDepth(int value);
    string GetLabel();
    void SetLabel(string value);
}
