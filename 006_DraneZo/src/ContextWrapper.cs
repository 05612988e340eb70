/// <summary>
/// Holds one PairMode given at construction and passes the fixed pair (3, 2) to its Pair6 base.
/// </summary>
internal sealed class ContextWrapper : Pair6
{
    private PairMode context;
    public ContextWrapper(PairMode mode) : base(3, 2)
    {
        this.context = mode;
    }
    public PairMode Context()
    {
        return this.context;
    }
}
