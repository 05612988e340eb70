/// <summary>
/// Holds a PayloadHolder2 array, starting empty rather than null.
/// </summary>
internal sealed class ItemHolder3
{
	public PayloadHolder2[] Items;

	public ItemHolder3()
	{
		Items = new PayloadHolder2[0];
	}
}
