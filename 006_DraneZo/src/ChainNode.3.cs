/// <summary>
/// Singly linked node holding a NodeData item and a settable link to the next node.
/// </summary>
internal class ChainNode
{
    private NodeData data;
    private ChainNode next;

    public ChainNode(NodeData data)
    {
        this.data = data;
    }

    public ChainNode GetNext()
    {
        return next;
    }

    public void SetNext(ChainNode node)
    {
        next = node;
    }
}
