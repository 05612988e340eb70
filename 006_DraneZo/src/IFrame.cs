/// <summary>
/// A frame with read/write integer offsets, width, height and depth and a text caption. Each of
/// these values has a paired getter and setter.
/// </summary>
internal interface IFrame
{
    int GetOffsetX();
    void SetOffsetX(int offsetX);
    int GetOffsetY();
    void SetOffsetY(int offsetY);
    int GetWidth();
    void SetWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    int GetDepth();
    void SetDepth(int depth);
    string GetCaption();
    void SetCaption(string caption);
}
