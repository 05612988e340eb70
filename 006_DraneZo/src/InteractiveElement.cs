/// <summary>
/// On attach it also registers with its owner and joins the document's page list, and it undoes
/// both on detach. Its type code is 51.
/// </summary>
internal sealed class InteractiveElement : ContainerElement
{
	internal override void Attach()
	{
		base.Attach();
		GetOwner().Register(this);
		GetDocument().GetPages().Add(this);
	}

	internal override void Detach()
	{
		// Detach leaves the page list before the base detach and unregisters from the owner after
		// it.
		GetDocument().GetPages().Remove(this);
		base.Detach();
		GetOwner().Unregister(this);
	}

	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844725402);
	}

	public override int GetTypeCode()
	{
		return 51;
	}
}
