/// <summary>
/// Handle and Reset do nothing, so this only carries a name and an action, with both flags cleared.
/// </summary>
internal sealed class NamedCallback : ResourceBase
{
	public override void Handle(ActionBase3 action)
	{
	}

	public override void Reset()
	{
	}

	public NamedCallback(string name, ActionBase3 action)
	{
		ancq = name;
		anco = action;
		anct = false;
		ancv = false;
	}
}
