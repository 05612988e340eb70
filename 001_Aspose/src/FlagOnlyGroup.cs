/// <summary>
/// A group that passes 1 to GroupBase and never reports itself as optional.
/// </summary>
internal sealed class FlagOnlyGroup : GroupBase, IGroup, ReadContext
{
	internal FlagOnlyGroup(GroupContext context)
		: base(context, 1)
	{
	}

	public override bool IsOptional()
	{
		return false;
	}
}
