/// <summary>
/// Keeps an EnumerableSourceBase given at construction, readable through GetContext, and leaves
/// Render, which receives a print session and a cancellation token, to subclasses.
/// </summary>
internal abstract class RenderableBase2
{
    private EnumerableSourceBase context;

    public abstract void Render(IPrintSession session, System.Threading.CancellationToken cancellationToken);

    protected
    RenderableBase2 (EnumerableSourceBase context)
    {
        SetContext (context);
    }

    internal EnumerableSourceBase GetContext()
    {
        return context;
    }

    private void
    SetContext (EnumerableSourceBase context)
    {
        this.context = context;
    }
}
