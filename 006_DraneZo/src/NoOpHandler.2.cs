/// <summary>
/// Stores an anchor and a node, sets anct, and ignores attach and detach.
/// </summary>
internal sealed class NoOpHandler : ResourceBase
{
	public NoOpHandler(string anchor, ActionBase3 node)
	{
		ancq = anchor;
		anco = node;
		anct = true;
	}

	public override void OnAttach(ActionBase3 action)
	{
	}

	public override void OnDetach()
	{
	}
}
