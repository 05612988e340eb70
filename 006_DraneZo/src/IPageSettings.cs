/// <summary>
/// Page settings for the integer left, top, right and bottom values, a zoom and a name, each with a
/// getter and a setter.
/// </summary>
internal interface IPageSettings
{
    int GetLeft();
    void SetLeft(int value);
    int GetTop();
    void SetTop(int value);
    int GetRight();
    void SetRight(int value);
    int GetBottom();
    void SetBottom(int value);
    int GetZoom();
    void SetZoom(int value);
    string GetName();
    void SetName(string value);
}
