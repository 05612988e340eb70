/// <summary>
/// Holds a name, its value and an index, all set by the constructor.
/// </summary>
internal sealed class NameEntry
{
	internal string Name;

	internal string Value;

	internal int Index;

	public NameEntry(string name, string value, int index)
	{
		Name = name;
		Value = value;
		Index = index;
	}
}
