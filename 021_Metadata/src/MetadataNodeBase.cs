/// <summary>
/// Base for metadata nodes that each do their work in Execute and keep the PresentationDocument
/// passed to their constructor, which subclasses read through GetContainer but cannot replace.
/// </summary>
internal abstract class MetadataNodeBase
{
    private PresentationDocument container;

    public abstract void Execute();

    protected MetadataNodeBase(PresentationDocument container)
    {
        this.SetContainer(container);
    }

    protected PresentationDocument GetContainer()
    {
        return container;
    }

    private void SetContainer(PresentationDocument value)
    {
        container = value;
    }
}
