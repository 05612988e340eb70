/*
 * Holds three strings and publishes them through IGlyphTables. GetTablesA returns two property
 * entries, the first carrying name and the second carrying value, and GetTablesB returns a single
 * node carrying kind. Each call builds fresh arrays from the current field values.
 */
using System.Collections.Generic;

internal sealed class ScriptMetadata : IGlyphTables
{
	private string name;

	private string value;

	private string kind;

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal string GetValue()
	{
		return value;
	}

	internal void SetValue(string value)
	{
		this.value = value;
	}

	internal string GetKind()
	{
		return kind;
	}

	internal void SetKind(string value)
	{
		kind = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		List<PropertyEntry2> list = new List<PropertyEntry2>();
		list.Add(new PropertyEntry2(StringDecoder2.GetString(1580696750), name));
		list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580716290), value, string.Empty));
		return list.ToArray();
	}

	public ConfigNode2[] GetTablesB()
	{
		ConfigNode2[] result = new ConfigNode2[1];
		result[0] = new ConfigNode2(string.Empty, kind);
		return result;
	}
}
