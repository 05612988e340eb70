/// <summary>
/// An id, a name and a value, set by the constructor and read back through getters; there are no
/// setters.
/// </summary>
internal sealed class EntryData
{
	private int id;

	private string name = string.Empty;
	private string value = string.Empty;

	public EntryData(int offset, string storyName, string columnName)
	{
		this.id = offset;
		this.name = storyName;
		this.value = columnName;
	}

	public int GetId()
	{
		return id;
	}

	public string GetName()
	{
		return name;
	}

	public string GetValue()
	{
		return value;
	}
}
