/// <summary>
/// Stores a name and an action in inherited fields at construction; attach and detach do nothing.
/// </summary>
internal sealed class EventHandlerStub : ResourceBase
{
	public EventHandlerStub(string name, ActionBase3 action)
	{
		ancq = name;
		anco = action;
	}

	public override void OnAttach(ActionBase3 w)
	{
	}

	public override void OnDetach()
	{
	}
}
