/*
 * Append-only list of CellRange parts, read back by index.
 */
using System.Collections;

internal sealed class PartCollection : CollectionBase
{
	public CellRange this[int index]
	{
		get
		{
			return (CellRange)base.InnerList[index];
		}
	}

	internal PartCollection() : base()
	{
	}

	internal int AddPart(CellRange part)
	{
		// Returns the new part's index, e.g. 0 for the first part added.
		base.InnerList.Add(part);
		return this.Count - 1;
	}
}
