/// <summary>
/// Writes one pixel at integer x and y, taking its value from a ValueSource.
/// </summary>
internal interface IPixelWriter
{
    void WritePixel(int x, int y, ValueSource value);
}
