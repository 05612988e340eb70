/// <summary>
/// Node that carries a layout renderer.
/// </summary>
internal sealed class ContextHolder8 : CompositeNode2
{
    /// <summary>
    /// Null until SetContext is called.
    /// </summary>
    private LayoutRenderer context;

    public LayoutRenderer Context()
    {
        return this.context;
    }

    public void SetContext(LayoutRenderer value)
    {
        this.context = value;
    }
}
