/// <summary>
/// Gives access to pages, resources and outlines, and tries to resolve a numbered object into a
/// text layout.
/// </summary>
internal interface IRenderContext
{
    PageList GetPages();
    ResourceList GetResources();
    OutlineTree GetOutlines();
    bool TryResolveObject(ICompressionFactory compression, IObjectFactory factory, int objectNumber, IPageContext pageContext, out ITextLayout layout);
}
