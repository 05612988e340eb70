/// <summary>
/// A singly linked chain node that holds an optional reference to the next CompositeNode, where
/// null marks the end. GetChainLength counts this node plus each linked node after it, casting each
/// one back to ChainNodeBase.
/// </summary>
internal abstract class ChainNodeBase
{
    private CompositeNode next;

    protected ChainNodeBase()
    {

    }

    public bool IsLast()
    {
        return (next == null);
    }

    public CompositeNode GetNext()
    {
        return next;
    }

    public void SetNext(CompositeNode value)
    {
        next = value;
    }

    public int GetChainLength()
    {
        int count = 1;

        var node = next;
        while (node != null)
        {
            count++;
            node = ((ChainNodeBase)node).GetNext();
        }

        return count;
    }
}
