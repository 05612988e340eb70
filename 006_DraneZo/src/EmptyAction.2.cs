/// <summary>
/// An action whose enter and exit hooks do nothing; its description comes from a string-table
/// lookup.
/// </summary>
internal sealed class EmptyAction : ActionBase
{
	public override string GetDescription()
	{
		return StringTable3.fnyf(-1479836273);
	}

	public override void __ne059e722bc015adebc5448fa()
	{
		ecay(this);
	}

	public override void OnEnter(ActionContext context)
	{
	}

	public override void OnExit(ActionContext context)
	{
	}
}
