/*
 * Holds EntryInfo items, plus a caption and a description, in an untyped list. Add returns the new
 * item's index, so the first Add returns 0.
 */
using System.Collections;
using System.Diagnostics;

internal sealed class EntryCollection2 : CollectionBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string Caption;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string Description;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public EntryInfo this[int index] => (EntryInfo)base.InnerList[index];

	public int Add(EntryInfo entry)
	{
		InnerList.Add(entry);
		return InnerList.Count - 1;
	}
}
