/// <summary>
/// Abstract base class in which the internal Process, TryProcess and CanProcess calls forward to
/// protected hooks that subclasses override. By default no item can be processed and Priority is
/// int.MaxValue. IsItemValid defers to the item itself, and Default holds one shared
/// DefaultItemProcessor.
/// </summary>
internal abstract class ItemProcessor
{
	protected abstract void ProcessItem(WorkItem item);

	protected abstract bool TryProcessItem(WorkItem item, bool recursive);

	protected abstract System.Collections.Generic.IEnumerable<WorkItem> GetItems();

	public static readonly ItemProcessor Default = new DefaultItemProcessor();

	internal void Process(WorkItem item)
	{
		ProcessItem(item);
	}

	internal bool TryProcess(WorkItem item, bool recursive)
	{
		return TryProcessItem(item, recursive);
	}

	internal bool CanProcess(WorkItem item)
	{
		return CanProcessItem(item);
	}

	protected bool IsItemValid(WorkItem item)
	{
		return item.IsValid();
	}

	protected virtual bool CanProcessItem(WorkItem item)
	{
		return false;
	}

	public virtual int Priority()
	{
		return int.MaxValue;
	}
}
