/*
 * Presents two private lists, elements and nodes, through the table interface. GetTablesA always
 * returns an empty array. GetTablesB returns one relation entry per stored item, all under the
 * same key. IsEmpty reports true only when both lists have no items.
 */
using System.Collections.Generic;

internal sealed class ChangeTracker2 : IGlyphTables
{
	private List<ElementDefinition3> elements = new List<ElementDefinition3>();
	private List<NodeCollection> nodes = new List<NodeCollection>();

	//
	// Возвращает словарь атрибутов модели
	//
	public PropertyEntry2[] GetTablesA()
	{
		return new PropertyEntry2[]
		{
		};
	}

	public bool IsEmpty()
	{
		if (nodes.Count != 0)
		{
			return false;
		}
		return elements.Count == 0;
	}

	//
	// Возвращает словарь связей модели
	//
	public ConfigNode2[] GetTablesB()
	{
		List<ConfigNode2> arrayList = new List<ConfigNode2>();
		// Elements are added before nodes, so two elements and one node give three entries in that
		// order, all keyed "contentOperators".
		foreach (ElementDefinition3 element in elements)
		{
			arrayList.Add(new ConfigNode2(@"contentOperators", element));
		}
		foreach (NodeCollection node in nodes)
		{
			arrayList.Add(new ConfigNode2(@"contentOperators", node));
		}
		return arrayList.ToArray();
	}
}
