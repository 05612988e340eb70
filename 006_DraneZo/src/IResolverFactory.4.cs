/// <summary>
/// Resolves a single named item, or all targets, from a source using a scope, options and context.
/// </summary>
internal interface IResolverFactory
{
	IResolvedItem Resolve(IResolveSource source, IResolveScope scope, IResolveOptions options, IResolveContext context, string name);

	IResolveResult<IResolveTarget> ResolveAll(IResolveSource source, IResolveScope scope, IResolveOptions options, IResolveContext context);
}
