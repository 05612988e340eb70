/*
 * Holds a key, a value and a list of children, and GetTablesB flattens them into ConfigNode2
 * entries: the key, then the value, then one entry per child under a shared name.
 */
using System.Collections.Generic;

internal sealed class ReportGroup : IGlyphTables
{
	private ImageInfo key;

	private DocumentOptions2 value;

	private List<IGlyphTables> children = new List<IGlyphTables>();

	public ReportGroup()
	{
	}

	internal ImageInfo GetKey()
	{
		return key;
	}

	internal void SetKey(ImageInfo A_key)
	{
		key = A_key;
	}

	internal DocumentOptions2 GetValue()
	{
		return value;
	}

	internal void SetValue(DocumentOptions2 newValue)
	{
		value = newValue;
	}

	internal List<IGlyphTables> GetChildren()
	{
		return children;
	}

	internal void SetChildren(List<IGlyphTables> newChildren)
	{
		children = newChildren;
	}

	public PropertyEntry2[] GetTablesA()
	{
		return new PropertyEntry2[0];
	}

	public ConfigNode2[] GetTablesB()
	{
		List<ConfigNode2> list = new List<ConfigNode2>();
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580666191), key));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580663166), value));
		// The foreach casts each IGlyphTables child to ItemGroup, so a child of any other type
		// throws InvalidCastException.
		foreach (ItemGroup child in children)
		{
			list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580666205), child));
		}
		return list.ToArray();
	}
}
