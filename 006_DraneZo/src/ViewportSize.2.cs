/// <summary>
/// Mutable viewport size held as integer width and height.
/// </summary>
internal sealed class ViewportSize
{
    public int Width;

    public int Height;
}
