/// <summary>
/// ElementBase2 node holding an href and a FourStateValue, both left at their defaults by the empty
/// constructor.
/// </summary>
internal sealed class LinkNode : ElementBase2, IItemMarker
{
    private string href;

    private FourStateValue state;

    public LinkNode()
    {
    }

    public LinkNode(string href, FourStateValue state)
    {
        this.href = href;
        this.state = state;
    }
}
