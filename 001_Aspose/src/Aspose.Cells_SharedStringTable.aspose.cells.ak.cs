/*
 * Collects strings in insertion order and reads them back by index. It serializes them as one
 * element whose count attribute is the number of strings added. A PdfResourceRegistry built from
 * the same store is exposed by GetCellStyles and written right after that element.
 */
using System;

internal sealed class SharedStringTable : FontMetricsBase
{
	private PdfResourceRegistry resourceRegistry;

	private ElementList2 items = new ElementList2();

	internal SharedStringTable(BlockStore store)
		: base(store)
	{
		resourceRegistry = new PdfResourceRegistry(store);
	}

	internal void Add(string text)
	{
		items.Add(text);
	}

	internal string GetItem(int index)
	{
		return items[index];
	}

	public override void Serialize(PdfWriter2 writer)
	{
		writer.bfug(this);
		writer.tgl();
		writer.tgi(StringTable.xjd(-301245151), StringTable.xjd(-301247951));
		// count is the list size at the moment of writing.
		writer.tgi("count", items.Count);
		writer.tgi("uniqueCount");
		items.awwf(writer);
		writer.tgm();
		writer.bfuh(this);
		// Registry objects are written after the element is closed, so they follow it in the
		// output.
		resourceRegistry.WriteObjects(writer);
	}

	internal int GetCount()
	{
		return items.Count;
	}

	public PdfResourceRegistry GetCellStyles()
	{
		return resourceRegistry;
	}
}
