/// <summary>
/// Exposes its owner's value as one property entry, with no config nodes.
/// </summary>
internal sealed class ParamBinding : IGlyphTables
{
	private FlaggedComponent owner;

	internal FlaggedComponent GetOwner()
	{
		return owner;
	}

	internal void SetOwner(FlaggedComponent value)
	{
		owner = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		PropertyEntry2[] entries = new PropertyEntry2[1];
		// SetOwner must be called first; a null owner makes GetValue throw.
		entries[0] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580275093), owner.GetValue(), StringDecoder2.GetString(1580272275));
		return entries;
	}

	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}
}
