/// <summary>
/// Config item named by the string form of its integer id; Clone builds a new item with the same
/// id.
/// </summary>
internal sealed class IndexedItem8 : ConfigItem
{
	private int id;

	public IndexedItem8(int id) : base(ConfigKind.Default, id.ToString())
	{
		this.id = id;
	}

	internal override XmlSourceNode Clone()
	{
		XmlSourceNode result = new IndexedItem8(this.id);
		return result;
	}
}
