/// <summary>
/// Holds a mutable unsigned number and exposes it as text: no entries from GetTablesA, a single
/// keyed entry from GetTablesB, and the same decimal text as its name.
/// </summary>
internal sealed class NumericValueHolder : IGlyphTables, INameProvider
{
	private uint storedValue;

	internal NumericValueHolder(uint value)
	{
		storedValue = value;
	}

	internal uint GetStoredValue()
	{
		return storedValue;
	}

	internal void SetStoredValue(uint value)
	{
		storedValue = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		return new PropertyEntry2[0];
	}

	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[1]
		{
			new ConfigNode2(StringDecoder2.GetString(1580719538), storedValue.ToString())
		};
	}

	public string GetName()
	{
		return storedValue.ToString();
	}
}
