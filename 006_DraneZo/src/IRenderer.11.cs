/// <summary>
/// Renders a resource scope under a cancellation token, either to a ggu device or to an
/// IRenderTarget, with further scopes passed alongside.
/// </summary>
[ComponentFlags(SpecLevel.Level2)]
internal interface IRenderer {
  void Render(IResourceScope scope, System.Threading.CancellationToken cancellationToken, ggu device, ResourceScope[] scopes);
  void Render(IResourceScope scope, System.Threading.CancellationToken cancellationToken, IRenderTarget target, ResourceScope[] scopes);
}
