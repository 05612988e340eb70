/// <summary>
/// Declares two Render overloads that differ only in taking a RenderPass or an IDocumentSession2
/// alongside the scope, cancellation token and hosts.
/// </summary>
internal interface IRenderer2 {
    void Render(IResourceScope scope, System.Threading.CancellationToken cancellationToken, RenderPass pass, ElementHost[] hosts);

    void Render(IResourceScope scope, System.Threading.CancellationToken cancellationToken, IDocumentSession2 session, ElementHost[] hosts);
}
