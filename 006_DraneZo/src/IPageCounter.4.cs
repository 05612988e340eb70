/// <summary>
/// Returns an overall count and an item count for each index.
/// </summary>
internal interface IPageCounter {
	int GetCount();
	int GetItemCount(int index);
}
