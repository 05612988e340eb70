/// <summary>
/// Width and Height are separate fields, so keep them in step with the edges when changing either.
/// </summary>
internal sealed class RegionInfo
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;

    public int Width;

    public int Height;
}
