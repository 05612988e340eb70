/// <summary>
/// Slot that exposes its settings and an int count that can be read and set.
/// </summary>
internal interface ICountedSlot
{
	ISettings2 GetSettings();

	int GetCount();

	void SetCount(int count);
}
