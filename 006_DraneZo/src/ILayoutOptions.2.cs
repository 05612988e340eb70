/// <summary>
/// Every size, offset and resolution is an int, so fractional values cannot be set.
/// </summary>
internal interface ILayoutOptions
{
    int GetWidth();
    void SetWidth(int value);
    int GetHeight();
    void SetHeight(int value);
    int GetLeft();
    void SetLeft(int value);
    int GetTop();
    void SetTop(int value);
    int GetResolution();
    void SetResolution(int value);
    string GetName();
    void SetName(string value);
}
