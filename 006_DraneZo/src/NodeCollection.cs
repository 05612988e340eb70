/*
 * Keeps a root node, a selected node and a list of resource groups, and exposes them as two table
 * arrays. GetTablesA always yields one entry for the selected node. GetTablesB yields the root
 * first, then one entry per group in list order.
 */
using System.Collections.Generic;

internal sealed class NodeCollection : IGlyphTables
{
	private CounterHolder rootNode;

	private CounterHolder selectedNode;

	private List<ResourceGroup> items = new List<ResourceGroup>();

	internal CounterHolder GetRootNode()
	{
		return rootNode;
	}

		internal void SetRootNode(CounterHolder value)
	{
		rootNode = value;
	}

		internal CounterHolder GetSelectedNode()
	{
		return selectedNode;
	}

		internal void SetSelectedNode(CounterHolder value)
	{
		selectedNode = value;
	}

		internal List<ResourceGroup> GetItems()
	{
		return items;
	}

		internal void SetItems(List<ResourceGroup> value)
	{
		items = value;
	}

		public PropertyEntry2[] GetTablesA()
	{
		List<PropertyEntry2> entries = new List<PropertyEntry2>();
		entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580672442), selectedNode));
		return entries.ToArray();
	}

		public ConfigNode2[] GetTablesB()
	{
		List<ConfigNode2> entries = new List<ConfigNode2>();
		entries.Add(new ConfigNode2(StringDecoder2.GetString(1580717804), rootNode));
		foreach (ResourceGroup group in items)
		{
			// Every group is added under the same label string.
			entries.Add(new ConfigNode2(StringDecoder2.GetString(1580718884), group));
		}
		return entries.ToArray();
	}
}
