/// <summary>
/// Abstract step with a description that processes a node collection into a writer, returning a
/// bool.
/// </summary>
internal abstract class ProcessorBase {
    public abstract string GetDescription();
    public abstract bool Process(INamedNodeCollection collection, IDocumentWriter2 writer);
}
