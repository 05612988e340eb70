/// <summary>
/// Holds a single unsigned 32-bit value that can be read and replaced, and describes it for
/// display. The formatting method applies a decoded format string, and BuildEntries returns one
/// entry under the same decoded name that ByteValue uses. BuildLinkEntries returns an empty array.
/// </summary>
internal sealed class UintValue : IResources, IIdentified2
{
	private uint value;

	internal UintValue(uint value)
	{
		this.value = value;
	}

	public uint GetValue()
	{
		return value;
	}

	public void SetValue(uint value)
	{
		this.value = value;
	}

	public string __nb2dfcad3ec918b60dc5f01c8()
	{
		string format = StringDecoder2.GetString(1580718808);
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
