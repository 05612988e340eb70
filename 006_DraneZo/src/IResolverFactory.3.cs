/// <summary>
/// Resolves a ResolvedValue from an IPageProvider.
/// </summary>
internal interface IResolverFactory
{
	ResolvedValue Resolve(IPageProvider provider);
}
