/// <summary>
/// Holds a RenderContext, created fresh in the constructor and replaceable, together with an
/// integer depth that starts at zero; both have plain getters and setters.
/// </summary>
internal sealed class StateHolder
{
    private RenderContext context;
    private int depth;

    public StateHolder()
    {
        this.SetContext(new RenderContext());
    }

    public RenderContext GetContext()
    {
        return this.context;
    }

    public void SetContext(RenderContext value)
    {
        context = value;
    }

    internal int GetDepth()
    {
        return this.depth;
    }

    internal void SetDepth(int value)
    {
        depth = value;
    }
}
