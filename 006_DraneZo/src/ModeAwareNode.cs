/// <summary>
/// Base node whose context mode is fixed at construction and checked for strictness.
/// </summary>
internal abstract class ModeAwareNode : RefCountedBase
{
    private readonly ContextMode mode;

    protected ModeAwareNode(ContextMode mode)
    {
        this.mode = mode;
    }

    public bool IsStrict()
    {
        return mode == ContextMode.Strict;
    }
}
