using System.Collections.Generic;

/// <summary>
/// Exposes a name and a source as two property entries, with no config nodes.
/// </summary>
internal sealed class NamedBinding3 : IGlyphTables
{
	private string name;

	private BooleanFlag2 source;

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal BooleanFlag2 GetSource()
	{
		return source;
	}

	internal void SetSource(BooleanFlag2 value)
	{
		source = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		List<PropertyEntry2> entries = new List<PropertyEntry2>();
		entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580696750), name));
		// The explicit cast throws if the source does not implement INameProvider.
		entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580718831), (INameProvider)source));
		return entries.ToArray();
	}

	public ConfigNode2[] GetTablesB()
	{
		// A new empty array on every call, never null.
		return new ConfigNode2[0];
	}
}
