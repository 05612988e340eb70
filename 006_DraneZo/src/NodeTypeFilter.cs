/// <summary>
/// True when the emitter's NodeType equals any listed type. An empty list always yields false.
/// </summary>
internal sealed class NodeTypeFilter : BoolExpression<ScopeContext2>
{
    private readonly ushort[] nodeTypes;

    public NodeTypeFilter(params ushort[] nodeTypes)
    {
        // The params array is stored by reference, so a caller passing an array keeps sharing it.
        this.nodeTypes = nodeTypes;
    }

    public override bool Evaluate222(ScopeContext2 context)
    {
        for (int i = 0; i < nodeTypes.Length; i++)
        {
            if (context.GetEmitter().NodeType == nodeTypes[i])
            {
                return true;
            }
        }
        return false;
    }
}
