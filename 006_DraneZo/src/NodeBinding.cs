internal class NodeBinding : ConfigOwner
{
    protected internal EvaluationHost innerNode;

    /// <summary>
    /// Rewinds the inner node to position 0; does nothing while no node is attached.
    /// </summary>
    public override void ResetState()
    {
        base.ResetState();
        if (innerNode != null)
        {
            innerNode.Subtract(0);
        }
    }

    protected override object GetChildValue(ICounterState input)
    {
        return ((EvaluationHost)input).LookAhead(1);
    }

    /// <summary>
    /// Builds a placeholder for an item that was expected but not found, placed at the next item,
    /// or at the previous one if the next has no weight.
    /// </summary>
    protected override object CreateMissingItem(ICounterState input, ResolutionException error, int expectedKind, BitSet follow)
    {
        string text = null;
        if (expectedKind == Defaults4.UnsetValue)
        {
            text = StringDecoder2.GetString(1580707900);
        }
        else
        {
            text = StringDecoder2.GetString(1580708040) + GetItemNames()[expectedKind] + StringDecoder2.GetString(1580706472);
        }
        TextSpan2 missing = new TextSpan2(expectedKind, text);
        IRankedItem current = ((EvaluationHost)input).LookAhead(1);
        if (current.GetWeight() == Defaults4.UnsetValue)
        {
            current = ((EvaluationHost)input).LookAhead(-1);
        }
        missing.length = current.GetRank();
        missing.SetDepth(current.GetDepth());
        missing.SetOrder(0);
        return missing;
    }

    public virtual EvaluationHost GetInnerNode()
    {
        return innerNode;
    }

    public virtual void SetInnerNode(EvaluationHost node)
    {
        // Detached before ResetState so that the old node is not rewound.
        innerNode = null;
        ResetState();
        innerNode = node;
    }

    /// <summary>
    /// Throws when no inner node is set.
    /// </summary>
    public override string GetName()
    {
        return innerNode.GetLabel();
    }

    public override ICounterState GetInputState()
    {
        return innerNode;
    }

    public virtual void AddLeaf(string name, int level)
    {
        base.AddLeaf(name, level, innerNode.LookAhead(1));
    }

    public virtual void AddNamedLeaf(string name, int level)
    {
        base.AddNamedLeaf(name, level, innerNode.LookAhead(1));
    }
}
