/// <summary>
/// Supplies the element-level services: each method passes its arguments to a constructor and
/// returns the new object. It builds a ParseContext as the resource store, StyleSheetCache wrappers
/// from an element or a context, a znz style list, a WorkspaceContext, a CssSerializer and a qyr
/// emitter.
/// </summary>
internal sealed class ServiceFactory : FactoryBase, IElementFactory4
{
    public IResourceStore CreateResourceStore(DocumentContext context, igl source)
    {
        ParseContext parseContext = new ParseContext(context, source);
        return parseContext;
    }

    public ITagScope GetWrapper(Element6 element)
    {
        StyleSheetCache cache = new StyleSheetCache(element);
        return cache;
    }

    public ITagScope GetWrapper(DocumentContext context)
    {
        StyleSheetCache cache = new StyleSheetCache(context);
        return cache;
    }

    public IStyleSheetList GetStyle(DocumentContext context)
    {
        znz styles = new znz(context);
        return styles;
    }

    public IConfigurationHolder GetDocument()
    {
        return new WorkspaceContext();
    }

    public IWriter2 GetWindow()
    {
        return new CssSerializer();
    }

    public ISourceEmitter GetLocation()
    {
        return new qyr();
    }
}
