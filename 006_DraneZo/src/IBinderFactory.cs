/// <summary>
/// Contract that builds an IStreamDecoder from a render target and a renderer.
/// </summary>
internal interface IBinderFactory
{
	IStreamDecoder CreateBinder(IRenderTarget2 target, IRenderer2 renderer);
}
