/// <summary>
/// A resource that only stores a name and an action when it is built. Its Apply and Reset do
/// nothing.
/// </summary>
internal sealed class FactoryProduct75 : ResourceBase
{
	public FactoryProduct75(string name, ActionBase3 action)
	{
		resourceName = name;
		this.action = action;
	}

	public override void Apply(ActionBase3 action)
	{
	}

	public override void Reset()
	{
	}
}
