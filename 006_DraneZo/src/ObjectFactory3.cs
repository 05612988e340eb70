/// <summary>
/// Stateless factory: each method returns a new instance of one fixed concrete type behind the
/// requested interface, passing the document, request or element straight to its constructor; both
/// CreateWrapper overloads build ObjectCache objects.
/// </summary>
internal sealed class ObjectFactory3 : BuilderBase, IConverterHost
{
    public IResourceFactory CreateBinding(DomDocument document, PageRequest request)
    {
        return new StyleEngine(document, request);
    }

    public IResourceHandle CreateWrapper(Element6 element)
    {
        return new ObjectCache(element);
    }

    public IResourceHandle CreateWrapper(DomDocument document)
    {
        return new ObjectCache(document);
    }

    public IStyleSheetCollection CreateTracker(DomDocument document)
    {
        return new ItemCollection25(document);
    }

    public WriterSettings CreateRenderer()
    {
        return new DocumentContext3();
    }

    public IDocumentWriter CreateContext()
    {
        return new StyleSerializer();
    }

    public ISerializer2 CreateSurface()
    {
        return new TextWriterFactory2();
    }
}
