/// <summary>
/// Wraps another element.
/// </summary>
internal sealed class NodeWrapper5 : AsnElement
{
    /// <summary>
    /// Set once by the constructor with no null check; GetInner returns that same reference.
    /// </summary>
    private readonly AsnElement inner;

    public NodeWrapper5(AsnElement inner)
    {
        this.inner = inner;
    }

    public AsnElement GetInner()
    {
        return inner;
    }
}
