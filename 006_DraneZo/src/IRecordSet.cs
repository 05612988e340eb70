/// <summary>
/// Record set with a count, an emptiness check, a cursor and item merging.
/// </summary>
internal interface IRecordSet
{
	int GetCount();

	IOrdered GetCursor();

	SlotItem Merge(SlotItem[] items, MergeOptions options);

	bool IsEmpty();
}
