/// <summary>
/// Factory whose GetFont returns a new DomImplementationWrapper for each context.
/// </summary>
internal sealed class WrapperFactory5 : FactoryBase, IWrapperFactory, IFontProvider, IDisposableNode
{
	public IDOMImplementation GetFont(CreationContext context)
	{
		return new DomImplementationWrapper(context);
	}
}
