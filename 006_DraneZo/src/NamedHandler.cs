using DraneZo;

internal sealed class NamedHandler : ResourceBase
{
   public NamedHandler(string name, ActionBase3 action)
	{
		ancq = name;
		anco = action;
	}

	/// <summary>
	/// Both notifications are ignored. The handler only stores the name and the action.
	/// </summary>
	public override void OnChanged(ActionBase3 action)
	{
	}

	public override void OnReset()
	{
	}
}
