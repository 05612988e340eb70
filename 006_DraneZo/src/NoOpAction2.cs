/// <summary>
/// A resource that stores a name and an action; Execute and Reset do nothing.
/// </summary>
internal sealed class NoOpAction2 : ResourceBase
{
	public NoOpAction2(string name, ActionBase3 action)
	{
		ancq = name;
		anco = action;
		anct = true;
	}

	public override void Execute(ActionBase3 action)
	{
	}

	public override void Reset()
	{
	}
}
