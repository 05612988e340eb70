using System.Collections.Generic;

internal sealed class ShapePattern : IGlyphTables
{
	// Doc: Destination reference
	private Spacing owner;

	// Doc: Gets the destination reference.
	// Returns: Destination value.
	internal Spacing GetOwner()
	{
		return owner;
	}

	// Doc: Sets the destination reference.
	// Param: value: Destination value.
	internal void SetOwner(Spacing value)
	{
		owner = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		return new PropertyEntry2[0];
	}

	public ConfigNode2[] GetTablesB()
	{
		List<ConfigNode2> obj = new List<ConfigNode2>();
		obj.Add(new ConfigNode2(StringDecoder2.DecodeString(1580565531), StringDecoder2.DecodeString(1580455824), (IGlyphTables)this.owner, StringDecoder2.DecodeString(1580272275)));
		return obj.ToArray();
	}
}
