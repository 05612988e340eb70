internal sealed partial class DualSourceStyle : SizedPairBase
{
    private readonly SlotCollection slots;

    private StyleNode firstNode;
    private StyleNode secondNode;

    internal DualSourceStyle(SlotCollection slots, StyleNode first, StyleNode second)
    {
        this.slots = slots;
        this.bis(first);
        this.bit(second);
    }

    /// <summary>
    /// Passes the same node as both first and second, so both start from one source.
    /// </summary>
    internal DualSourceStyle(SlotCollection slots, StyleNode node)
        : this(slots, node, node)
    {
    }
}
