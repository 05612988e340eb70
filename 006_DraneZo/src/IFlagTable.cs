/// <summary>
/// Indexes Measurement items by uint, with lookup, flag setting, removal and retrieval qualified by
/// an exg kind.
/// </summary>
internal interface IFlagTable
{
	uint IndexOf(Measurement item);

	void SetFlags(uint index, uint flags);

	Measurement GetItem(uint index);

	Measurement RemoveItem(uint index);

	Measurement GetItemAt(exg kind, uint index);
}
