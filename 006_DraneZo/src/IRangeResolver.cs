/// <summary>
/// Resolves a resource scope from a graphics context and a renderer.
/// </summary>
internal interface IRangeResolver
{
    IResourceScope ResolveRange(IGraphicsContext context, IRenderer2 renderer);
}
