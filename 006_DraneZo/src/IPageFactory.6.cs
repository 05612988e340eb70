/*
 * Service that renders a node through a filter at a given scale, with cancellation, and returns a
 * usage handle.
 */
using System.Threading;

[ExtensionKind(ElementKind.Service)]
internal interface IPageFactory
{
    RenderSettings GetSettings();
    IUsageHandle Render(RenderFilter filter, IRenderNode node, float scale, CancellationToken cancellationToken);
}
