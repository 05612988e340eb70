/// <summary>
/// Layout box with integer edges, a level, a name and a parent link.
/// </summary>
internal sealed class LayoutNode2
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Level;
    public string Name;
    public LayoutNode2 Parent;
}
