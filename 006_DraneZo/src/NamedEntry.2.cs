/// <summary>
/// Resource entry holding a name and an owning action, with anct set at creation; Attach and Detach
/// do nothing.
/// </summary>
internal sealed class NamedEntry : ResourceBase
{
	public NamedEntry(string name, ActionBase3 owner)
	{
		entryName = name;
		this.owner = owner;
		anct = true;
	}

	public override void Attach(ActionBase3 action)
	{
	}

	public override void Detach()
	{
	}
}
