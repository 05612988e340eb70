/// <summary>
/// Clearing pushes a Flag group state; setting turns the flag option on, then pops.
/// </summary>
internal sealed class FlagRule : CommandBase5
{
	public override bool ApplyClear(Element6 a, EmitContext b)
	{
		b.PushState(GroupKind.Flag);
		return false;
	}

	public override bool ApplySet(Element6 a, EmitContext b)
	{
		b.GetOptions().SetFlag(true);
		b.PopAndRelease();
		return false;
	}
}
