/*
 * Holds a name, an owner context and two ArrayLists. CopyFrom takes the source's owner and shares
 * its items list by reference, leaving Name and children as they were. The getters return the live
 * lists.
 */
using System.Collections;
using Aspose.Cells;

internal sealed class SectionInfo
{
	private ChartRenderContext owner;

	internal string Name;

	private ArrayList items = new ArrayList();

	private ArrayList children = new ArrayList();

	internal void CopyFrom(SectionInfo source, CopyOptions options)
	{
		owner = source.owner;
		items = source.items;
		owner = source.owner;
	}

	internal ArrayList GetItems()
	{
		return items;
	}

	internal ArrayList GetChildren()
	{
		return children;
	}

	internal ChartRenderContext GetOwner()
	{
		return owner;
	}

	internal void SetOwner(ChartRenderContext value)
	{
		owner = value;
	}
}
