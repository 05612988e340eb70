/// <summary>
/// Holds a mutable uint and exposes it as text. It has no plain entries and one link entry that
/// pairs a fixed key with the value.
/// </summary>
sealed class UintValueItem : IResources, IIdentified2
{
	uint value;
	internal UintValueItem(uint xg)
	{
		value = xg;
	}
	public uint GetValue()
	{
		return this.value;
	}
	public void SetValue(uint xg)
	{
		value = xg;
	}
	public ItemDescriptor2[] BuildEntries()
	{
		return new ItemDescriptor2[0];
	}
	public ItemDescriptor4[] BuildLinkEntries()
	{
		return new ItemDescriptor4[] { new ItemDescriptor4(StringDecoder2.GetString(1580719538), this.value.ToString()) };
	}
	public string __nb2dfcad3ec918b60dc5f01c8()
	{
		return this.value.ToString();
	}
}
