/// <summary>
/// vrb extension that draws a rectangle by position and size, and fills at a point with a given
/// value.
/// </summary>
internal interface IRectPainter : vrb
{
    void Draw(int x, int y, int width, int height);
    void Fill(int x, int y, int value);
}
