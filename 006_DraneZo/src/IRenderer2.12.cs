/*
 * Renders a page scope, under a cancellation token, into an rlx or IPageContext graphic target
 * with extra FallbackNode sources.
 */
using System.Threading;

[ComponentVersion(AttributeTarget.Version2)]
internal interface IRenderer2
{
    void Render(IResourceScope page, CancellationToken cancellationToken, rlx graphic, FallbackNode[] additionalSources);

    void Render(IResourceScope page, CancellationToken cancellationToken, IPageContext graphic, FallbackNode[] additionalSources);
}
