/// <summary>
/// Subclass of q marked with IItemMarker, with only an empty constructor.
/// </summary>
internal sealed class ListItemNode : q, IItemMarker
{
    public ListItemNode()
    {
    }
}
