/// <summary>
/// Formats a stream source within a render context, returning an async runner.
/// </summary>
internal interface IFormatter2
{
	IAsyncRunner Format(IStreamSource3 source, IRenderContext context);
}
