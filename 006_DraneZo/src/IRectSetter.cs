/// <summary>
/// Sets an integer rectangle from x, y, width and height, and fills from x, y and an int value.
/// </summary>
internal interface IRectSetter : zeh
{
    void SetRect(int x, int y, int width, int height);
    void Fill(int x, int y, int value);
}
