internal sealed partial class NodeAdapter : Converter2
{
    private IRenderContext3 innerNode;

    public NodeAdapter(IRenderContext3 node)
    {
        innerNode = node;
    }

    /// <summary>
    /// Converts the node and wraps the resulting action in an ActionReference.
    /// </summary>
    public override ConvertResult CreateWrapper(Location location)
    {
        ActionType action = ConvertNode(location);
        return new ActionReference(action);
    }

    public override void Link(IRenderContext3 context)
    {
        GetInnerNode().Link(context);
    }

    /// <summary>
    /// The copy gets its own clone of the inner node, read through GetInnerNode so a missing one
    /// becomes a DefaultTarget first.
    /// </summary>
    public override Converter2 Clone()
    {
        NodeAdapter copy = new NodeAdapter();
        copy.SetInnerNode(GetInnerNode().Clone());

        return copy;
    }

    public override ActionType ConvertNode(Location location)
    {
        IRenderContext3 node = GetInnerNode();
        IPageLayout4 layout = location.exjf();

        return node.__n695a3e89d499c15d3ce09b90(layout, location.exjg());
    }

    /// <summary>
    /// Creates a DefaultTarget on demand when the node is null, so this getter never returns null.
    /// </summary>
    public IRenderContext3 GetInnerNode()
    {
        if (innerNode == null)
        {
            innerNode = new DefaultTarget();
        }

        return innerNode;
    }

    public void SetInnerNode(IRenderContext3 node)
    {
        innerNode = node;
    }
}
