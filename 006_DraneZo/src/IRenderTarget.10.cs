/// <summary>
/// Resolves an IGraphicsMatrix from context, scope and jk state, and declares begin, end, flush and
/// attach calls.
/// </summary>
internal interface IRenderTarget
{
	IGraphicsMatrix Resolve(IGraphicsContext5 context, IContentScope2 scope, jk state, bool force);

	void Begin();

	void End();

	void Flush();

	void Attach(IGraphicsMatrix matrix);
}
