/// <summary>
/// Renders one page with an array of traversals through a render context, and takes a cancellation
/// token.
/// </summary>
internal interface IPageRenderer
{
	void RenderPage(RenderableBase page, TraversalBase[] traversals, IRenderContext context, System.Threading.CancellationToken cancellationToken);
}
