/// <summary>
/// Returns an array of entries matching an EntryQuery.
/// </summary>
internal interface IEntryProvider
{
	EntryItem[] GetEntries(EntryQuery query);
}
