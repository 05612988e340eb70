/// <summary>
/// Reads and writes ntd values by index, with an overwrite flag on writes.
/// </summary>
internal interface IIndexedSlot
{
	void SetSlot(int index, ntd value, bool overwrite);

	ntd GetSlot(int index);
}
