/*
 * Typed list of auto-filter entries with read-only indexing. Append returns the new entry's
 * position, for example 0 for the first entry.
 */
using System.Diagnostics;
using Aspose.Cells;

internal sealed class EntryCollection10 : CollectionBase<AutoFilterEntry>
{
	internal int Append(AutoFilterEntry A_0)
	{
		base.InnerList.Add(A_0);
		return base.InnerList.Count - 1;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public AutoFilterEntry this[int A_0]
	{
		get
		{
			return base.InnerList[A_0];
		}
	}
}
