/*
 * Holds the settings of one field in mutable fields, most with getter and setter pairs. GetTablesB
 * flattens them into named ConfigNode2 entries. The fixed fields come first in a set order, then
 * one entry for each item in the items list. flag1 to flag8, layerInfo1 and layerInfo2 have no
 * accessors here, so they are emitted with whatever values they hold, false or null by default.
 * label has accessors but GetTablesB does not emit it.
 */
using System.Collections.Generic;

internal sealed class ReportField : IGlyphTables
{
	private DocumentStyle target;

	private RenderOptions8 scope;

	private TextRun7 location;

	private string title;

	private string label;

	private string caption;

	private bool flag1;

	private bool flag2;

	private bool flag3;

	private bool flag4;

	private bool flag5;

	private bool flag6;

	private bool flag7;

	private LayerInfoProvider layerInfo1;

	private LayerInfoProvider layerInfo2;

	private NamedValueProvider anchor;

	private bool flag8;

	private bool active;

	private ShapeWrapper layout;

	private bool expanded;

	private ConfigResourceItem formatter;

	/// <summary>
	/// Starts as an empty list. SetItems replaces the list without copying it, so the caller's list
	/// is shared, and a null list makes GetTablesB throw when it iterates.
	/// </summary>
	private List<RenderItemContainer> items = new List<RenderItemContainer>();

	internal ReportField()
	{
	}

	internal bool GetActive()
	{
		return active;
	}

	internal void SetActive(bool value)
	{
		active = value;
	}

	internal DocumentStyle GetTarget()
	{
		return target;
	}

	internal void SetTarget(DocumentStyle value)
	{
		target = value;
	}

	internal RenderOptions8 GetScope()
	{
		return scope;
	}

	internal void SetScope(RenderOptions8 value)
	{
		scope = value;
	}

	internal TextRun7 GetLocation()
	{
		return location;
	}

	internal void SetLocation(TextRun7 value)
	{
		location = value;
	}

	internal string GetTitle()
	{
		return title;
	}

	internal void SetTitle(string value)
	{
		title = value;
	}

	internal string GetLabel()
	{
		return label;
	}

	internal void SetLabel(string value)
	{
		label = value;
	}

	internal string GetCaption()
	{
		return caption;
	}

	internal void SetCaption(string value)
	{
		caption = value;
	}

	internal NamedValueProvider GetAnchor()
	{
		return anchor;
	}

	internal void SetAnchor(NamedValueProvider value)
	{
		anchor = value;
	}

	internal bool GetExpanded()
	{
		return expanded;
	}

	internal void SetExpanded(bool value)
	{
		expanded = value;
	}

	internal ConfigResourceItem GetFormatter()
	{
		return formatter;
	}

	internal void SetFormatter(ConfigResourceItem value)
	{
		formatter = value;
	}

	/// <summary>
	/// Returns the live list, so items added through it appear in the next GetTablesB output.
	/// </summary>
	internal List<RenderItemContainer> GetItems()
	{
		return items;
	}

	internal void SetItems(List<RenderItemContainer> value)
	{
		items = value;
	}

	internal ShapeWrapper GetLayout()
	{
		return layout;
	}

	internal void SetLayout(ShapeWrapper value)
	{
		layout = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		// Always an empty array; all of this field's data goes out through GetTablesB.
		return new PropertyEntry2[0];
	}

	public ConfigNode2[] GetTablesB()
	{
		List<ConfigNode2> list = new List<ConfigNode2>();
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580672477), target));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580726288), scope));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580719090), location));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671018), title));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671035), caption));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671175), flag1));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671187), flag2));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671202), flag3));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671118), flag4));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671128), flag5));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671147), flag6));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671163), flag7));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671839), layerInfo1));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671852), layerInfo2));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671842), anchor));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671860), flag8));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671752), active));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671747), expanded));
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671765), formatter));
		// Unlike the other entries, the layout entry uses the constructor that takes two strings.
		list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580719115), StringDecoder2.DecodeString(1580301732), layout));
		// Every item gets an entry under the same name, in list order, after all the fixed fields.
		foreach (RenderItemContainer item in items)
		{
			list.Add(new ConfigNode2(StringDecoder2.DecodeString(1580671953), item));
		}
		return list.ToArray();
	}
}
