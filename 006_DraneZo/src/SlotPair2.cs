/*
 * Holds two IFlowNode references and a flag. Only the constructor assigns them, and the getters
 * just return them.
 */
#pragma warning disable 169

internal sealed class SlotPair2
{
    private IFlowNode first;
    private IFlowNode second;
    private bool flagged;

    public SlotPair2(IFlowNode first, IFlowNode second, bool flagged)
    {
        this.first = first;
        this.second = second;
        this.flagged = flagged;
    }

    public IFlowNode GetFirst()
    {
        return this.first;
    }

    public IFlowNode GetSecond()
    {
        return this.second;
    }

    public bool IsFlagged()
    {
        return this.flagged;
    }
}
