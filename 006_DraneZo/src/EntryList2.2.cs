/*
 * Keeps a list of indexed parent entries behind a record built from a bit value, and exposes its
 * count and items by index.
 */
using System.Collections.Generic;

internal sealed class EntryList2 : RecordBase2
{
	private List<IndexedParent> entries = new List<IndexedParent>();

	internal EntryList2(long bits)
		: base(bits)
	{
	}

	public int GetCount()
	{
		return entries.Count;
	}

	public IndexedParent GetItem(int index)
	{
		return entries[index];
	}

	/// <summary>
	/// Pairs a start code with an end code.
	/// </summary>
	private sealed class CodeRange
	{
		public ushort Start;

		public ushort End;

		public CodeRange(ushort start, ushort end)
		{
			Start = start;
			End = end;
		}
	}
}
