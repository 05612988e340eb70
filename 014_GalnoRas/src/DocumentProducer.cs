/// <summary>
/// Abstract base whose subclasses create a new IDocument through CreateSource.
/// </summary>
internal abstract class DocumentProducer
{
    public abstract IDocument CreateSource();
    protected DocumentProducer()
    {
    }
}
