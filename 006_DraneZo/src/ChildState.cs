/// <summary>
/// Mutable record; parent and node start null and depth starts at 0.
/// </summary>
internal sealed class ChildState
{
    public object parent;
    public object node;
    public int depth;
}
