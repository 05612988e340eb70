/// <summary>
/// Handler whose attach and detach hooks do nothing; it only stores a name and context.
/// </summary>
internal sealed class NamedHandler : HandlerBase
{
	public override void OnAttached(ChangeContext context)
	{
	}

	public override void OnDetached()
	{
	}

	public NamedHandler(string name, ChangeContext context)
	{
		gyxj = name;
		gyxh = context;
	}
}
