/// <summary>
/// Pairs an owner with an index given at construction; only the name can change afterwards, and it
/// starts null. The -1 initializer is always overwritten by the constructor.
/// </summary>
internal sealed class IndexedItem
{
	private ItemOwner owner;
	private string name;
	private int index = -1;
	public IndexedItem(ItemOwner owner, int index)
	{
			this.owner = owner;
			this.index = index;
	}
	public int GetIndex()
	{
			return index;
	}
	public ItemOwner GetOwner()
	{
			return owner;
	}
	public string GetName()
	{
			return name;
	}

	public void SetName(string value)
	{
			name = value;
	}
}
