/// <summary>
/// Plain record of an int width and height and a long size.
/// </summary>
sealed class Metrics
{
    public int Width;
    public int Height;
    public long Size;
}
