/// <summary>
/// Pixel target that writes rectangles, or spans of a given length, starting at integer x and y.
/// </summary>
interface IPixelWriter : IPixelTarget
{
    void WriteRect(int x, int y, int width, int height);
    void WriteSpan(int x, int y, int length);
}
