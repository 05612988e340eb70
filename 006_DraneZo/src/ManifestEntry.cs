/*
 * Holds the fields of one manifest entry and presents them through IBlockProvider. GetTables
 * reports the path as a single named value, and GetGlyphs lists the other fields as named child
 * nodes in a fixed order.
 */
using System.Collections.Generic;

internal sealed class ManifestEntry : IBlockProvider
{
	private string name;

	private byte[] data;

	private aary info;

	/// <summary>
	/// Properties and view start as fresh instances and are never reassigned here, so they are
	/// never null in GetGlyphs, unlike the other fields.
	/// </summary>
	private omc properties = new omc();

	private OptionFlag option;

	private ViewSetting view = new ViewSetting();

	private kzi extra;

	private string path;

	private AttributeDescriptor parent;

	internal string GetPath()
	{
		return path;
	}

	internal void SetPath(string value)
	{
		path = value;
	}

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal AttributeDescriptor GetParent()
	{
		return parent;
	}

	internal void SetParent(AttributeDescriptor value)
	{
		parent = value;
	}

	public QualifiedName2[] GetTables()
	{
		QualifiedName2[] array = new QualifiedName2[1];
		// The array always holds exactly one entry, even when path is null.
		array[0] = new QualifiedName2(StringTable5.Lookup(-844749392), path);
		return array;
	}

	public ChildNode[] GetGlyphs()
	{
		List<ChildNode> list = new List<ChildNode>();
		list.Add(new ChildNode(StringTable5.Lookup(-844726641), name));
		// Data is the only field that is skipped when null, and it is wrapped in an xcp before it
		// is listed. The result therefore has eight entries, or seven when data is null.
		if (data != null)
		{
			list.Add(new ChildNode(StringTable5.Lookup(-844726639), new xcp(data)));
		}
		list.Add(new ChildNode(StringTable5.Lookup(-844737424), info));
		list.Add(new ChildNode(StringTable5.Lookup(-844748934), properties));
		list.Add(new ChildNode(StringTable5.Lookup(-844726621), option));
		list.Add(new ChildNode(StringTable5.Lookup(-844726607), view));
		list.Add(new ChildNode(StringTable5.Lookup(-844726459), extra));
		list.Add(new ChildNode(StringTable5.Lookup(-844726453), GetParent()));
		return list.ToArray();
	}
}
