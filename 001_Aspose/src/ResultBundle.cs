/*
 * Groups a name with lists of entry items and record items, both created empty.
 */
using System.Collections.Generic;
using IComparer=System.Collections.IComparer;

internal class ResultBundle
{
	public string Name;
	public List<EntryItem> Entries = new List<EntryItem>();
	public List<RecordItem> Records = new List<RecordItem>();
}
