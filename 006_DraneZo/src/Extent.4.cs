/// <summary>
/// Four public edges; Left and Bottom are long, while Top and Right are int.
/// </summary>
internal class Extent
{
    public int Top;
    public long Left;
    public int Right;
    public long Bottom;
}
