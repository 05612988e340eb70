/// <summary>
/// Binder whose nested entry, when constructed, adds every item ResourceRegistry.GetAll returns.
/// </summary>
internal sealed class ResourceBinder : ResourceBinderBase
{
	protected sealed class ResourceBinderEntry : ResourceBinderBase.EntryBase
	{
		public ResourceBinderEntry()
		{
			foreach (ResourceItem item in ResourceRegistry.GetAll())
			{
				AddItem(item);
			}
		}
	}
}
