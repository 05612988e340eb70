/*
 * A node whose only state is a ready flag. IsReady and SetReady read and write that flag, and
 * CreateInstance builds a fresh BoolOption from a resource array.
 */
#nullable enable

internal sealed partial class BoolOption : NodeBase4
{
	private bool ready;

	public override ItemKind5 GetOwner()
	{
		return ItemKind5.Em;
	}

	public override bool IsReady()
	{
		BoolOption option = this;
		
		bool result = option.ready;
		return result;
	}

	protected override void SetReady(bool flag)
	{
		ready = flag;
	}

	protected override NodeBase4 CreateInstance(ReadOnlyArray<FillableResource> items)
	{
		ReadOnlyArray<FillableResource> source = items;
		BoolOption option = new BoolOption(source);
		return option;
	}
}
