/// <summary>
/// Stores its name and context in the base fields and does nothing when attached or reset.
/// </summary>
internal sealed class PendingAction : BaseHandler
{
	public PendingAction(string name, ConfigContext context)
	{
		bssi = name;
		bssg = context;
	}

	public override void OnAttached(ConfigContext context)
	{
	}

	public override void OnReset()
	{
	}
}
