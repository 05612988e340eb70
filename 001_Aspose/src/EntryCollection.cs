/*
 * Typed list of ObjectProperties entries: the indexer only reads, and AddEntry appends and returns
 * the new zero-based index, which is Count minus one.
 */
using System.Diagnostics;
using Aspose.Cells;

internal sealed class EntryCollection : CollectionBase<ObjectProperties>
{
	public EntryCollection()
	{
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public ObjectProperties this[int index]
	{
		get
		{
			return this.InnerList[index];
		}
	}

	internal int AddEntry(ObjectProperties entry)
	{
		this.InnerList.Add(entry);
		return this.InnerList.Count - 1;
	}
}
