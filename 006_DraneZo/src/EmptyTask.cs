/// <summary>
/// Task whose Execute passes itself to cqmx; its start and end handlers do nothing.
/// </summary>
internal sealed class EmptyTask : ActionBase3
{
	public override string GetTitle()
	{
		return StringTable5.Lookup(-844678814);
	}

	public override void Execute()
	{
		cqmx(this);
	}

	public override void OnStart(ChangeArgs args)
	{
	}

	public override void OnEnd(ChangeArgs args)
	{
	}
}
