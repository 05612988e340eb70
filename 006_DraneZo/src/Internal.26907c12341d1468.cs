/// <summary>
/// Handler that keeps its name and arguments but does nothing on payload or run.
/// </summary>
internal sealed class NoOpHandler : HandlerBase
{
	public NoOpHandler(string name, HandlerArgs args)
	{
		this.djkz = name;
		this.djkx = args;
	}

	public override void HandlePayload(HandlerArgs payload)
	{
	}

	public override void Run()
	{
	}
}
