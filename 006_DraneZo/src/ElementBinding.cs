/// <summary>
/// Pairs a named provider with an optional attribute reader, which is either passed in or built by
/// NodeFactory3 from the provider's enabled setting, a kind and a name. With the one-argument
/// constructor the reader stays null, and get_IsEmpty then reports true. get_Owner returns the
/// provider and get_Target returns the reader.
/// </summary>
internal sealed class ElementBinding : IPropertyBag2
{
	private readonly NamedProvider provider;

	private readonly IAttributeReader reader;

	internal ElementBinding(NamedProvider owner)
	{
		provider = owner;
	}

	internal ElementBinding(NamedProvider owner, IAttributeReader target)
	{
		provider = owner;
		reader = target;
	}

	internal ElementBinding(NamedProvider owner, string name, ObjectKindWrapper kind)
	{
		provider = owner;
		reader = NodeFactory3.Create(owner.GetEnabled(), kind, name);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool get_IsEmpty()
	{
		if (reader != null)
		{
			return reader.IsEmpty();
		}
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IDisplayNames get_Owner()
	{
		return provider;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IAttributeReader get_Target()
	{
		return reader;
	}
}
