/// <summary>
/// Abstract NamedItemSet filter that keeps the ItemFilter given at construction for subclasses
/// implementing IsRegistered.
/// </summary>
internal abstract class FilterHandler : FilterBase<NamedItemSet>
{
	protected FilterHandler(ItemFilter serviceFactory)
	{
		SetHandler(serviceFactory);
	}

	public abstract bool IsRegistered(NamedItemSet element);

	protected ItemFilter GetHandler()
    {
		return handler;
	}

	private void SetHandler(ItemFilter serviceFactory)
	{
		handler = serviceFactory;
	}

	private ItemFilter handler;
}
