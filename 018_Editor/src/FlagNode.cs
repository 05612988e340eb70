/// <summary>
/// Element node that stores the bool passed to its only constructor.
/// </summary>
internal sealed class FlagNode : ElementNodeBase, IItemMarker
{
    private bool flag;

    internal FlagNode(bool flag)
    {
        this.flag = flag;
    }
}
