/// <summary>
/// A state whose name comes from a string-table lookup. Running it passes itself to cqmx, and
/// entering or exiting it does nothing.
/// </summary>
internal sealed class IdleState2 : ActionBase3
{
	public override string GetName()
	{
		return StringTable5.Lookup(-844703021);
	}

	public override void Run()
	{
		cqmx(this);
	}

	public override void OnEnter(ChangeArgs args)
	{
	}

	public override void OnExit(ChangeArgs args)
	{
	}
}
