/// <summary>
/// A resource that stores its name and owner and does nothing when it is attached or detached.
/// </summary>
internal sealed class FactoryProduct118 : ResourceBase
{
	public FactoryProduct118(string name, ActionBase3 owner)
	{
		ResourceName = name;
		Owner = owner;
	}

	public override void Attach(ActionBase3 action)
	{
	}

	public override void Detach()
	{
	}
}
