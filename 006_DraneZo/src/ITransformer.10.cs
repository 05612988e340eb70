/// <summary>
/// Produces a graphics state from a resource scope and a page context.
/// </summary>
internal interface ITransformer
{
    IGraphicsState4 Transform(IResourceScope scope, IPageContext context);
}
