/// <summary>
/// Named node that hands a visitor to each child in bjtt in order; its text Visit does nothing.
/// </summary>
internal sealed class CompositeNode : VisitableNode
{
    internal CompositeNode(string name)
    {
        this.bjts = name;
    }

    internal override void Visit(ref string text)
    {
    }
    internal override void Visit(Visitor visitor)
    {
        foreach (var node in this.bjtt)
        {
            ((VisitableNode)node).Visit(visitor);
        }
    }
}
