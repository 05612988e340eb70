/// <summary>
/// Takes the current item as a WorkItem and adds its payload to the target.
/// </summary>
internal sealed class ItemSubmitter : BaseTask
{
	protected override void Execute()
	{
		WorkItem item = GetItem() as WorkItem;
		GetTarget().Add(item.GetPayload());
	}
}
