/// <summary>
/// Writes one ElementBase4 value at the integer x,y pixel coordinates.
/// </summary>
internal interface IPixelWriter {
    void WritePixel(int x, int y, ElementBase4 value);
}
