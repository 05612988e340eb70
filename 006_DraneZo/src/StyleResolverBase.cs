/// <summary>
/// Abstract resolver whose subclasses map a name to an index and handle a render context.
/// </summary>
internal abstract class StyleResolverBase : ResolverBase2
{
	public abstract override int ResolveIndex(string name);

	public abstract override void __necba5520e3c5651fba9df453(IRenderContext context);
}
