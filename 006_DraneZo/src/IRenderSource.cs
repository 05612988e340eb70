/// <summary>
/// Gives a StrokeStyle5 for a RenderContext6 and clones itself as another IRenderSource.
/// </summary>
internal interface IRenderSource

{

	[SkipPort(true)]
	public abstract StrokeStyle5 GetStrokeStyle(RenderContext6 context);

	public abstract IRenderSource Clone();
}
