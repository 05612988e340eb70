/// <summary>
/// After the base arrangement, raises its own level by minOffset and lowers each child's level by
/// the same amount, then takes its height from the effective level.
/// </summary>
internal sealed class LayoutItem : ChildGroup
{
	private NameWatcher target;

	public override void Arrange(LayoutBox7 a)
	{
		base.Arrange(a);
		SetLevel(GetLevel() + minOffset);
		foreach (CounterNode current in this.children)
		{
			current.SetLevel(current.GetLevel() - minOffset);
		}
		SetHeight(GetEffectiveLevel());
	}

	public void SetTarget(NameWatcher a)
	{
		target = a;
	}

	public NameWatcher GetTarget()
	{
		return target;
	}
}
