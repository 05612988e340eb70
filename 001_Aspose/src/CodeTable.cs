/// <summary>
/// Holds an offset and a width-by-height block of pixel values. They are set once in the
/// constructor and only read back afterwards, and the pixel array is returned as the same
/// reference.
/// </summary>
internal class CodeTable
{
    private int offset;

    private int width;

    private int height;

    private uint[] pixels;

    internal CodeTable(int offset, int width, int height, uint[] pixels)
    {
        this.offset = offset;
        this.width = width;
        this.height = height;
        this.pixels = pixels;
    }

    internal int GetOffset()
    {
        return offset;
    }

    internal int GetArea()
    {
        // Width times height in int arithmetic, so 3 by 4 gives 12; it is not checked against
        // pixels.Length.
        return width * height;
    }

    internal int GetWidth()
    {
        return width;
    }

    internal int GetHeight()
    {
        return height;
    }

    internal uint[] GetPixels()
    {
        return pixels;
    }
}
