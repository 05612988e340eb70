/// <summary>
/// Holds an id, name and tag set by the constructor; only getters follow, so nothing here changes
/// them.
/// </summary>
internal sealed class ItemRecord3
{
	private int id;

	private string name;

	private string tag;

	public ItemRecord3(int id, string name, string tag)
	{
		this.id = id;
		this.name = name;
		this.tag = tag;
	}

	internal int GetId()
	{
		return id;
	}

	internal string GetName()
	{
		return name;
	}

	internal string GetTag()
	{
		return tag;
	}
}
