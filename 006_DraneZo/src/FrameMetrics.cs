/// <summary>
/// Holds integer edges plus width and height as separate plain fields, none computed from another.
/// </summary>
internal sealed class FrameMetrics
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Width;
    public int Height;
}
