/// <summary>
/// Holds a mutable name and exposes it as a single table entry under a fixed key, alongside an
/// empty second table array.
/// </summary>
internal sealed class NamedNode : IGlyphTables
{
	private string name;

	internal NamedNode(string name)
	{
		this.name = name;
	}

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		PropertyEntry2[] array = new PropertyEntry2[1];
		array[0] = new PropertyEntry2(StringDecoder2.GetString(1580719538), name);
		return array;
	}

	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}
}
