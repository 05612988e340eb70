/// <summary>
/// Groups a Pair6 array under fixed base arguments, and GetItems returns the stored array itself.
/// </summary>
internal sealed class ElementGroup3 : Pair6
{
	private Pair6[] items;

	public ElementGroup3(Pair6[] items)
		: base(1, 12)
	{
		this.items = items;
	}

	public Pair6[] GetItems()
	{
		return items;
	}
}
