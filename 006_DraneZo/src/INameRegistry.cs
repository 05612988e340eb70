/// <summary>
/// Contract for adding and removing names by string.
/// </summary>
internal interface INameRegistry
{
	void AddName(string name);
	void RemoveName(string name);
}
