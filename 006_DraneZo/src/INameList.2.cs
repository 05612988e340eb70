/// <summary>
/// Adds names to a list, or removes them, by string.
/// </summary>
internal interface INameList
{
	void AddName(string name);

	void RemoveName(string name);
}
