/// <summary>
/// Renders element arrays under a cancellation token, either to a target object or to a render
/// context.
/// </summary>
internal interface IPageRenderable { void Render(IStateStack stack, System.Threading.CancellationToken cancellationToken, bnl target, ElementNode3[] elements); void Render(IStateStack stack, System.Threading.CancellationToken cancellationToken, IRenderContext context, ElementNode3[] elements); }
