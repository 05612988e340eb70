/*
 * Holds two NumericValue settings and exposes them through IGlyphTables as a two-entry
 * PropertyEntry2 table, while the second table kind stays empty.
 */
using System;
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
[Obsolete("This API is not intended for direct use by users.", false)]
internal sealed class RangeInfoProvider : IGlyphTables
{
	private NumericValue primaryRules;

	private NumericValue secondaryRules;

	internal NumericValue GetPrimaryRules()
	{
		return primaryRules;
	}

	internal void SetPrimaryRules(NumericValue value)
	{
		primaryRules = value;
	}

	internal NumericValue GetSecondaryRules()
	{
		return secondaryRules;
	}

	internal void SetSecondaryRules(NumericValue value)
	{
		secondaryRules = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		PropertyEntry2[] entries = new PropertyEntry2[2];
		// Entry order is fixed, with the primary value at index 0 and the secondary at index 1;
		// both entries share an empty first argument and the same decoded trailing string.
		entries[0] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580719855), primaryRules.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580272275));
		entries[1] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580719866), secondaryRules.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580272275));
		return entries;
	}

	public ConfigNode2[] GetTablesB()
	{
		// A new empty array is returned on every call, so callers get zero entries rather than
		// null.
		return new ConfigNode2[0];
	}
}
