/*
 * Builds a list of ILayoutSettings by pulling items from the reader's GetRoot until it yields null
 * or an item whose index is -1, then walks that list with a position cursor. A position of -1
 * marks the list as not yet loaded, and most readers call LoadItems first, so the remap, skipped
 * keys and level filter must be set before the first read. Cursor moves land only on items whose
 * variant equals level, and SetMetrics swaps the reader and empties the list so the next read
 * loads it again.
 */
using System;
using System.Collections.Generic;

internal class RecordCursor2 : ITextLayout2, IBufferCursor
{
	protected IMetadataHolder reader;

	protected System.Collections.Generic.IList<ILayoutSettings> items;

	protected System.Collections.Generic.IDictionary<int, int> remap;

	protected System.Collections.Generic.Dictionary<string, int> keyIndex;

	protected int level;

	protected bool filterByLevel;

	protected int savedPosition;

	protected int position = -1;

	public RecordCursor2()
	{
		level = 0;
		items = new System.Collections.Generic.List<ILayoutSettings>(500);
	}

	public RecordCursor2(IMetadataHolder fkpDocumentPieceTable)
		: this()
	{
		reader = fkpDocumentPieceTable;
	}

	public RecordCursor2(IMetadataHolder fkpDocumentPieceTable, int fkpChpx)
		: this(fkpDocumentPieceTable)
	{
		level = fkpChpx;
	}

	/// <summary>
	/// Count 1 returns the current item, count 2 the next item at the cursor level after it, and so
	/// on; negative counts look back through GetPrevious. For example, with position 3, item 4 at
	/// another variant and item 5 at the level, LookAhead(2) returns items[5].
	/// </summary>
	public virtual ILayoutSettings LookAhead(int count)
	{
		if (position == -1)
		{
			LoadItems();
		}
		if (count == 0)
		{
			return null;
		}
		if (count < 0)
		{
			return GetPrevious(-count);
		}
		// Rejects counts whose target would lie past the end even if no items were skipped.
		if (position + count - 1 >= items.Count)
		{
			return CodecKinds.EndMarker;
		}
		int index = position;
		for (int step = 1; step < count; step++)
		{
			index = SkipForward(index + 1);
		}
		// SkipForward returns items.Count when no later item matches the level, so this catches a
		// run of skipped items at the tail.
		if (index >= items.Count)
		{
			return CodecKinds.EndMarker;
		}
		return items[index];
	}

	public virtual ILayoutSettings GetCluster(int index)
	{
		System.Collections.Generic.IList<ILayoutSettings> list = items;
		ILayoutSettings result = list[index];
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual IMetadataHolder GetMetrics()
	{
		IMetadataHolder result = reader;
		return result;
	}

	public virtual void SetMetrics(IMetadataHolder source)
	{
		reader = source;
		items.Clear();
		position = -1;
		level = 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual string GetName()
	{
		string result = GetMetrics().GetName();
		return result;
	}

	/// <summary>
	/// Concatenates GetFamilyName of items start through stop; stop is clamped to the last item,
	/// and a start beyond stop yields an empty string.
	/// </summary>
	public virtual string GetText(int start, int stop)
	{
		if (start < 0 || stop < 0)
		{
			return null;
		}
		if (position == -1)
		{
			LoadItems();
		}
		if (stop >= items.Count)
		{
			stop = items.Count - 1;
		}
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		for (int i = start; i <= stop; i++)
		{
			ILayoutSettings item = items[i];
			builder.Append(item.GetFamilyName());
		}
		return builder.ToString();
	}

	public virtual string GetText(ILayoutSettings start, ILayoutSettings stop)
	{
		if (start != null && stop != null)
		{
			// GetLevel holds the list index assigned by LoadItems, so the two items' positions
			// select the range.
			string result = GetText(start.GetLevel(), stop.GetLevel());
			return result;
		}
		return null;
	}

	/// <summary>
	/// Advances the cursor to the next item at the current level; once position reaches items.Count
	/// it stays there.
	/// </summary>
	public virtual void Clear()
	{
		if (position < items.Count)
		{
			position++;
			position = SkipForward(position);
		}
	}

	public virtual int ReadInt(int count)
	{
		int result = LookAhead(count).GetIndex();
		return result;
	}

	public virtual int GetOffset()
	{
		if (position == -1)
		{
			LoadItems();
		}
		savedPosition = GetSize();
		return savedPosition;
	}

	public virtual int GetSize()
	{
		int result = position;
		return result;
	}

	public virtual void SetOffset(int offset)
	{
		Skip(offset);
	}

	public virtual void Rewind()
	{
		Skip(savedPosition);
	}

	public virtual void Reset()
	{
		position = 0;
		savedPosition = 0;
	}

	public virtual void SetSize(int size)
	{
	}

	/// <summary>
	/// Sets position directly, without aligning it to an item at the current level.
	/// </summary>
	public virtual void Skip(int offset)
	{
		position = offset;
	}

	public virtual int GetPosition()
	{
		int result = items.Count;
		return result;
	}

	protected virtual void LoadItems()
	{
		int index = 0;
		ILayoutSettings item = reader.GetRoot();
		while (item != null && item.GetIndex() != -1)
		{
			bool skip = false;
			if (remap != null)
			{
				// The remapped variant is applied before the level filter, so a remap can move an
				// item into or out of the filtered level.
				int variant;
				if (remap.TryGetValue(item.GetIndex(), out variant))
				{
					item.SetVariant(variant);
				}
			}
			// Keys are compared as decimal strings of the item index, matching how AddKey stores
			// them.
			if (keyIndex != null && keyIndex.ContainsKey(item.GetIndex().ToString()))
			{
				skip = true;
			}
			else if (filterByLevel && item.GetVariant() != level)
			{
				skip = true;
			}
			if (!skip)
			{
				// Only kept items are numbered, so GetLevel equals the item's index in items.
				item.SetLevel(index);
				items.Add(item);
				index++;
			}
			item = reader.GetRoot();
		}
		// Starts the cursor on the first item at the current level, or at items.Count if none
		// matches.
		position = 0;
		position = SkipForward(position);
	}

	protected virtual int SkipForward(int index)
	{
		for (int count = items.Count; index < count && items[index].GetVariant() != level; index++)
		{
		}
		return index;
	}

	protected virtual int SkipBackward(int index)
	{
		while (index >= 0 && items[index].GetVariant() != level)
		{
			index--;
		}
		return index;
	}

	public virtual void SetRemap(int key, int value)
	{
		if (remap == null)
		{
			remap = new System.Collections.Generic.Dictionary<int, int>();
		}
		remap[key] = value;
	}

	public virtual void AddKey(int key)
	{
		if (keyIndex == null)
		{
			keyIndex = new System.Collections.Generic.Dictionary<string, int>();
		}
		// Dictionary.Add throws ArgumentException if the same key is added twice.
		keyIndex.Add(key.ToString(), key);
	}

	public virtual void SetFilterByLevel(bool enabled)
	{
		filterByLevel = enabled;
	}

	public virtual System.Collections.Generic.IList<ILayoutSettings> GetItems()
	{
		if (position == -1)
		{
			LoadItems();
		}
		System.Collections.Generic.IList<ILayoutSettings> result = items;
		return result;
	}

	public virtual System.Collections.Generic.IList<ILayoutSettings> GetItems(int start, int stop)
	{
		System.Collections.Generic.IList<ILayoutSettings> result = GetItems(start, stop, (TokenKind5)null);
		return result;
	}

	/// <summary>
	/// Clamps stop to the last item and start to 0, then keeps items whose index is in kinds, or
	/// every item when kinds is null; returns null rather than an empty list when the range is
	/// empty or nothing matches.
	/// </summary>
	public virtual System.Collections.Generic.IList<ILayoutSettings> GetItems(int start, int stop, TokenKind5 kinds)
	{
		if (position == -1)
		{
			LoadItems();
		}
		if (stop >= items.Count)
		{
			stop = items.Count - 1;
		}
		if (start < 0)
		{
			start = 0;
		}
		if (start > stop)
		{
			return null;
		}
		System.Collections.Generic.IList<ILayoutSettings> selected = new System.Collections.Generic.List<ILayoutSettings>();
		for (int i = start; i <= stop; i++)
		{
			ILayoutSettings item = items[i];
			if (kinds == null || kinds.Contains(item.GetIndex()))
			{
				selected.Add(item);
			}
		}
		if (selected.Count == 0)
		{
			selected = null;
		}
		return selected;
	}

	public virtual System.Collections.Generic.IList<ILayoutSettings> GetItems(int start, int stop, System.Collections.Generic.IList<int> kinds)
	{
		System.Collections.Generic.IList<ILayoutSettings> result = GetItems(start, stop, new TokenKind5(kinds));
		return result;
	}

	public virtual System.Collections.Generic.IList<ILayoutSettings> GetItems(int start, int stop, int kind)
	{
		System.Collections.Generic.IList<ILayoutSettings> result = GetItems(start, stop, TokenKind5.FromSingle(kind));
		return result;
	}

	/// <summary>
	/// Steps back count times over items at the current level, so count 1 returns the nearest
	/// matching item before position; returns null for zero, for counts larger than position, or
	/// when the list start is passed.
	/// </summary>
	protected virtual ILayoutSettings GetPrevious(int count)
	{
		if (position == -1)
		{
			LoadItems();
		}
		if (count == 0)
		{
			return null;
		}
		if (position - count < 0)
		{
			return null;
		}
		int index = position;
		for (int step = 1; step <= count; step++)
		{
			index = SkipBackward(index - 1);
		}
		if (index < 0)
		{
			return null;
		}
		return items[index];
	}

	public override string ToString()
	{
		if (position == -1)
		{
			LoadItems();
		}
		string result = GetText(0, items.Count - 1);
		return result;
	}
}
