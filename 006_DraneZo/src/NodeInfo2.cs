/// <summary>
/// A node of a singly linked list of ints; the constructor sets its value and link once. Reversed
/// copies the list into new nodes in reverse order and leaves the original unchanged: 1, 2, 3
/// becomes 3, 2, 1.
/// </summary>
internal sealed class NodeInfo2
{
    public NodeInfo2(int value, NodeInfo2 next)
    {
        this.SetValue(value);
        this.SetNext(next);
    }

    internal int GetValue()
    {
        return this.value;
    }

    private void SetValue(int value)
    {
        this.value = value;
    }

    internal NodeInfo2 GetNext()
    {
        return this.next;
    }

    private void SetNext(NodeInfo2 next)
    {
        this.next = next;
    }

    public NodeInfo2 Reversed()
    {
        NodeInfo2 reversed = new NodeInfo2(this.GetValue(), null);
        NodeInfo2 following;
        for (NodeInfo2 current = this.GetNext(); current != null; current = following)
        {
            reversed = new NodeInfo2(current.GetValue(), reversed);
            following = current.GetNext();
        }
        return reversed;
    }

    private int value;

    private NodeInfo2 next;
}
