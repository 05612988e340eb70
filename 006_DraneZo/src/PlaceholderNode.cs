/// <summary>
/// Resource node that holds just a name and an action; Attach and Clear do nothing.
/// </summary>
internal sealed class PlaceholderNode : ResourceBase
{
	public PlaceholderNode(string  name, ActionBase3  action)
		
	{
		this.name = name;
		this.action = action;
	}

	public override void Attach(ActionBase3  a)
	{
	}

	public override void Clear()
	{
	}
}
