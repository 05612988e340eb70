/*
 * Fills a ShapeNamedCollection with override entries, each pairing a content type with a part name
 * built from format strings. Reset adds six fixed entries and then one per page of the diagram.
 * AddOverride names each entry by its position in the collection.
 */
using Aspose.Diagram;

internal sealed class StyleWriter : ShapeGeometryBase
{
	private Diagram diagram;

	private ShapeNamedCollection entries;

	public StyleWriter(Diagram diagram, ShapeNamedCollection entries)
	{
		this.diagram = diagram;
		this.entries = entries;
	}

	public override void Reset()
	{
		AddOverride(StringTable.GetString2(-231389347), string.Format(StringTable.GetString2(-231397863), StringTable.GetString2(-231414736), StringTable.GetString2(-231419467), StringTable.GetString2(-231414971)));
		AddOverride(StringTable.GetString2(-231389347), string.Format(StringTable.GetString2(-231397863), StringTable.GetString2(-231414736), StringTable.GetString2(-231419467), StringTable.GetString2(-231414939)));
		AddOverride(StringTable.GetString2(-231367206), string.Format(StringTable.GetString2(-231397653), StringTable.GetString2(-231414304), StringTable.GetString2(-231414375)));
		AddOverride(StringTable.GetString2(-231389215), string.Format(StringTable.GetString2(-231397653), StringTable.GetString2(-231414304), StringTable.GetString2(-231414281)));
		AddOverride(StringTable.GetString2(-231389347), string.Format(StringTable.GetString2(-231397863), StringTable.GetString2(-231414736), StringTable.GetString2(-231419467), StringTable.GetString2(-231414625)));
		AddOverride(StringTable.GetString2(-231389347), string.Format(StringTable.GetString2(-231397863), StringTable.GetString2(-231414736), StringTable.GetString2(-231419467), StringTable.GetString2(-231414602)));
		// Page part names are numbered from 1, so a three-page diagram adds parts numbered 1, 2
		// and 3 after the fixed six.
		for (int i = 0; i < diagram.Pages.Count; i++)
		{
			string partName = string.Format(StringTable.GetString2(-231397639), i + 1);
			AddOverride(StringTable.GetString2(-231389347), string.Format(StringTable.GetString2(-231397863), StringTable.GetString2(-231414736), StringTable.GetString2(-231414784), partName));
		}
	}

	private void AddOverride(string contentType, string partName)
	{
		// Names continue from the collection's current count, so an empty collection gives the
		// first entry 1. Calling Reset again continues from the existing count instead of
		// restarting.
		string name = string.Format(StringTable.GetString2(-231352461), entries.Count + 1);
		EntryItem item = new EntryItem(name, contentType, partName);
		entries.AddItem(item);
	}
}
