/*
 * Stores two numeric values and exposes them as a fixed pair of property entries, with no
 * configuration nodes.
 */
using System.Collections.Generic;

internal sealed class MetadataBuilder : IGlyphTables
{
	private NumericValue primary;

	private NumericValue secondary;

	internal NumericValue GetPrimary()
	{
		return this.primary;
	}

	internal void SetPrimary(NumericValue value)
	{
		this.primary = value;
	}

	internal NumericValue GetSecondary()
	{
		return this.secondary;
	}

	internal void SetSecondary(NumericValue value)
	{
		this.secondary = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		List<PropertyEntry2> list = new List<PropertyEntry2>();
		// Both values are read at call time, primary first and then secondary, each through its
		// own conversion method. Both entries get an empty first argument and the same decoded
		// last argument.
		list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580377695), this.primary.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580275290)));
		list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580630770), this.secondary.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580275290)));
		return list.ToArray();
	}

	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}
}
