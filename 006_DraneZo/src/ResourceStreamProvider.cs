/*
 * Adapts a document context as a resource source: streams open through the context with an
 * engine-derived argument, and availability follows the engine's lock state.
 */
using System.IO;

internal sealed class ResourceStreamProvider : IResourceSource2
{
    private DocumentContext2 context;

    public ResourceStreamProvider(DocumentContext2 context)
    {
        this.context = context;
    }

    public Stream OpenStream(string name)
    {
        return context.OpenStream(name, context.GetEngine().bqfs().dgzh());
    }

    public bool CanOpen()
    {
        return context.IsEngineLocked();
    }
}
