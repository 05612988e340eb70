/// <summary>
/// Passes each key/value entry of the context, which must be an EntryList3, to the current handler
/// in list order.
/// </summary>
internal sealed class TabStopApplier : GuardedOperation
{
	protected override void Execute()
	{
		EntryList3 entryList = GetContext() as EntryList3;
		EntryList3.Entry[] entries = entryList.GetEntries();
		foreach (EntryList3.Entry entry in entries)
		{
			GetCurrentHandler().clht(entry.GetKey(), entry.GetValue());
		}
	}
}
