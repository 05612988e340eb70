/// <summary>
/// Holds a name and a count that are fixed at construction and only read afterwards.
/// </summary>
internal sealed class NamedSlot : NameBase3
{
	private readonly string name;
	private int count;

	public NamedSlot(string name, int count)
		: base(8, 5)
	{
		this.name = name;
		this.count = count;
	}
	public int GetCount()
	{
		return count;
	}
	public string GetName()
	{
		return name;
	}
}
