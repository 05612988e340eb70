internal sealed class RasterMetrics
{
    public int width;
    public int height;
    public int bitsPerPixel;
    /// <summary>
    /// stride is stored apart from width and bitsPerPixel, since rows can be padded.
    /// </summary>
    public int stride;
    public int xResolution;
    public int yResolution;
    public int offsetX;
    public int offsetY;
}
