/// <summary>
/// Resolves an IDataSource2 from a source and an image processor. It resolves IByteCursor colors
/// from a source, processor and PageRenderer2, optionally with RenderFlags2 or through a cached
/// variant, and ClearCache is offered alongside.
/// </summary>
internal interface IPathFactory {
    IDataSource2 ResolveSource(IDataSource2 source, IImageProcessor processor);
    IByteCursor ResolveColor(IDataSource2 source, IImageProcessor processor, PageRenderer2 renderer);
    IByteCursor ResolveColor(RenderFlags2 flags, IDataSource2 source, IImageProcessor processor, PageRenderer2 renderer);
    IByteCursor ResolveCachedColor(IDataSource2 source, IImageProcessor processor, PageRenderer2 renderer);
    void ClearCache();
}
