/// <summary>
/// Lazily creates a DelegatingResolver as the container. Buffer requests return that container
/// unless it is a DelegatingNode; then they defer to bnjp() when it provides buffers, or return
/// null.
/// </summary>
internal abstract class ContainerHolder : fkx, IBufferProvider
{
    private BrushValue container;

    public BrushValue GetContainer()
    {
        return container ?? (container = new DelegatingResolver());
    }

    public void SetContainer(BrushValue value)
    {
        container = value;
    }

    BrushValue IBufferProvider.GetBuffer()
    {
        if (!(GetContainer() is DelegatingNode))
        {
            return GetContainer();
        }

        IBufferProvider provider = bnjp() as IBufferProvider;
        if (provider == null)
        {
            return null;
        }

        return provider.GetBuffer();
    }
}
