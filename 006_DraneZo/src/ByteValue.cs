/// <summary>
/// Holds a single byte that can be read and replaced, and describes it for display. The formatting
/// method applies a decoded format string to the value, and BuildEntries wraps that text in exactly
/// one named entry. BuildLinkEntries always returns an empty array.
/// </summary>
internal sealed class ByteValue : IResources, IIdentified2
{
	private byte value;

	internal ByteValue(byte value)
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

	public string __nb2dfcad3ec918b60dc5f01c8()
	{
		string format = StringDecoder2.GetString(1580672682);
		return string.Format(format, value);
	}

	public ItemDescriptor2[] BuildEntries()
	{
		ItemDescriptor2[] array = new ItemDescriptor2[1];
		string name = StringDecoder2.GetString(1580719538);
		array[0] = new ItemDescriptor2(name, __nb2dfcad3ec918b60dc5f01c8());
		return array;
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		return new ItemDescriptor4[0];
	}
}
