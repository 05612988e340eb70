/// <summary>
/// Stores a FontProgram either at an int index or under a string name.
/// </summary>
internal interface ISlotSetter
{
	void SetItem(int index, FontProgram program);

	void SetNamedItem(string name, FontProgram program);
}
