/// <summary>
/// Holds one mutable byte and exposes it as an item whose name is a looked-up format string filled
/// with the value, exported as a single child node with no dependencies.
/// </summary>
internal sealed class ByteProperty : IResourceArrays, INamedItem
{
	private byte value;

	internal ByteProperty(byte value)
	{
		this.value = value;
	}

	public byte GetValue()
	{
		return value;
	}

	public void SetValue(byte value)
	{
		this.value = value;
	}

	public string GetItemName()
	{
		var s = StringTable2.GetString2(2122275485);
		return string.Format(s, value);
	}

	public ChildNode[] GetExports()
	{
		var array = new ChildNode[1];
		array[0] = new ChildNode(StringTable2.GetString2(2122293749), this.GetItemName());
		return array;
	}

	public ContentEntry[] GetDependencies()
	{
		return new ContentEntry[0];
	}
}
