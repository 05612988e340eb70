/*
 * A slot table of CellText entries, where each entry's Position serves as its reference count and
 * Extra as its own slot index. Plain entries can also be found by text through keyMap; other
 * entries are found by linear scans. Adding an entry raises its count and fills a free slot, or
 * appends at count. Releasing lowers the count, and at zero or below it empties the slot, lists
 * the slot in freeSlots and drops the text key. Appending at items[count] assumes live entries are
 * packed below count whenever freeSlots is empty.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal sealed class ReferenceTable : IItemCollection
{
	/// <summary>
	/// Indexed by slot, with null marking an empty slot; its length is the capacity that Count()
	/// reports.
	/// </summary>
	internal CellText[] items;

	/// <summary>
	/// Maps text to entry, for plain entries only.
	/// </summary>
	private Hashtable keyMap;

	private IndexList freeSlots;

	/// <summary>
	/// Number of live entries, not capacity; Index() returns it.
	/// </summary>
	private int count;

	internal ReferenceTable()
	{
		count = 0;
		keyMap = new Hashtable();
		items = new CellText[16];
		freeSlots = new IndexList();
	}

	internal ReferenceTable(CellText[] items, Hashtable keyMap, int count, IndexList freeSlots)
	{
		this.items = items;
		this.keyMap = keyMap;
		this.count = count;
		this.freeSlots = freeSlots;
	}

	internal Hashtable GetKeyIndex()
	{
		return keyMap;
	}

	/// <summary>
	/// Plain entries with equal text share one clone. For example, if slots 0 and 4 both hold plain
	/// "a", slot 4's Position is added to the clone made for slot 0, and both slots point to that
	/// clone.
	/// </summary>
	public IItemCollection Clone()
	{
		ReferenceTable copy = new ReferenceTable();
		copy.count = count;
		copy.keyMap = new Hashtable(keyMap.Count);
		copy.items = new CellText[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			CellText item = items[i];
			if (item == null)
			{
				continue;
			}
			if (!item.IsPlain())
			{
				copy.items[i] = item.Clone();
				continue;
			}
			object existing = copy.keyMap[item.Text];
			if (existing != null)
			{
				CellText shared = (CellText)existing;
				shared.Position += item.Position;
				copy.items[i] = shared;
				continue;
			}
			item = item.Clone();
			copy.keyMap.Add(item.Text, item);
			copy.items[i] = item;
		}
		copy.freeSlots = new IndexList(freeSlots.lxv());
		if (freeSlots.lxt() > 0)
		{
			copy.freeSlots.lxu(freeSlots.lya(), 0, freeSlots.lxt());
		}
		return copy;
	}

	public CellText GetItem(int index)
	{
		return items[index];
	}

	public string GetLabel(int index)
	{
		return items[index].Text;
	}

	public CellText FindByName(string text)
	{
		return (CellText)keyMap[text];
	}

	/// <summary>
	/// Registers item as new: Position rises by one, and a plain item replaces any keyMap entry for
	/// its text. The item takes a free slot if one is listed, otherwise slot count, growing the
	/// array first when it is full.
	/// </summary>
	public CellText Find(CellText item)
	{
		item.Position++;
		if (item.IsPlain())
		{
			keyMap[item.Text] = item;
		}
		if (freeSlots.lxt() != 0)
		{
			int slot = freeSlots.lxy();
			items[slot] = item;
			item.Extra = slot;
		}
		else if (count < items.Length)
		{
			items[count] = item;
			item.Extra = count;
		}
		else
		{
			EnsureCapacity(1);
			items[count] = item;
			item.Extra = count;
		}
		count++;
		return item;
	}

	/// <summary>
	/// Puts item back at its own Extra slot; for a plain item whose slot is already occupied, the
	/// occupant gains a reference instead.
	/// </summary>
	public void Store(CellText item)
	{
		if (item.IsPlain())
		{
			if (items[item.Extra] != null)
			{
				items[item.Extra].Position++;
				return;
			}
			EnsureCapacity(1);
			keyMap[item.Text] = item;
			items[item.Extra] = item;
			count++;
		}
		else
		{
			EnsureCapacity(1);
			items[item.Extra] = item;
			count++;
		}
	}

	/// <summary>
	/// Returns the entry for text with one more reference; for a new text, a CellText created with
	/// 0 is raised to 1 by Find.
	/// </summary>
	public CellText Convert(string text)
	{
		CellText item = (CellText)keyMap[text];
		if (item != null)
		{
			item.Position++;
		}
		else
		{
			item = new CellText(text, 0);
			Find(item);
		}
		return item;
	}

	/// <summary>
	/// Capacity, not the number of live entries.
	/// </summary>
	[SpecialName]
	public int Count()
	{
		return items.Length;
	}

	/// <summary>
	/// Sum of Position over all entries, that is, the total reference count.
	/// </summary>
	[SpecialName]
	public uint Flags()
	{
		uint total = 0u;
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] != null)
			{
				total += (uint)items[i].Position;
			}
		}
		return total;
	}

	[SpecialName]
	public int Index()
	{
		return count;
	}

	public void SetCount(int value)
	{
		count = value;
	}

	[SpecialName]
	public bool IsEmpty()
	{
		return true;
	}

	/// <summary>
	/// Releases one reference; at zero or below, the slot is freed and listed for reuse.
	/// </summary>
	public void Remove(CellText item)
	{
		item.Position--;
		if (item.Position <= 0)
		{
			items[item.Extra] = null;
			if (item.IsPlain())
			{
				keyMap.Remove(item.Text);
			}
			count--;
			freeSlots.lxu(item.Extra);
		}
	}

	public void Assign(int index)
	{
		CellText item = items[index];
		item.Position--;
		if (item.Position <= 0)
		{
			int slot = item.Extra;
			items[slot] = null;
			freeSlots.lxu(slot);
			if (item.IsPlain())
			{
				keyMap.Remove(item.Text);
			}
			count--;
		}
	}

	internal bool HasFlaggedEntries()
	{
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] != null && items[i].IsError())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when live entries are not packed at the front, or when a formula entry fails ahwz. For
	/// example, count 3 with free slot 1 returns true, since 1 &lt; 3.
	/// </summary>
	internal bool NeedsCompaction()
	{
		if (count < 1)
		{
			return false;
		}
		if (freeSlots.lxt() > 1)
		{
			return true;
		}
		if (freeSlots.lxt() == 1)
		{
			int slot = freeSlots[0];
			if (slot < count)
			{
				return true;
			}
			// A single free slot at or past count still counts as a gap if any entry sits after
			// it.
			for (slot++; slot < items.Length; slot++)
			{
				if (items[slot] != null)
				{
					return true;
				}
			}
		}
		for (int i = 0; i < items.Length; i++)
		{
			CellText item = items[i];
			if (item == null)
			{
				// The first empty slot ends the scan: a hole below count means live entries lie
				// beyond it.
				return i < count;
			}
			if (item.IsFormula() && !((CellData2)item).ahwz())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// counts holds the new reference count for each old slot, and map receives each kept slot's
	/// new index. The return value sums Position over entries whose index changed.
	/// </summary>
	internal int CopyFrom(int[] counts, int[] map, IItemCollection source)
	{
		count = 0;
		int moved = 0;
		// For another source, kept entries are gathered in order into a fresh array with 16 spare
		// slots. For example, counts {2, 0, 1} keeps slots 0 and 2, slot 2 becomes index 1, and
		// moved is 1.
		if (source != null && source != this)
		{
			keyMap = new Hashtable();
			freeSlots = new IndexList();
			ArrayList list = new ArrayList();
			for (int i = 0; i < counts.Length; i++)
			{
				if (counts[i] > 0)
				{
					CellText item = source.GetItem(i);
					list.Add(item);
					item.Position = counts[i];
					item.Extra = count;
					map[i] = count;
					if (count != i)
					{
						moved += item.Position;
					}
					count++;
				}
			}
			CellText[] newItems = new CellText[list.Count + 16];
			list.CopyTo(newItems);
			items = newItems;
			return moved;
		}
		// For the same table, it compacts in place: slots whose count is zero are dropped and the
		// rest slide down.
		freeSlots.lxu();
		int target = 0;
		for (int j = 0; j < counts.Length; j++)
		{
			CellText item = items[j];
			if (counts[j] > 0)
			{
				count++;
				item.Position = counts[j];
				if (j != target)
				{
					moved += item.Position;
					map[j] = target;
					item.Extra = target;
					items[target] = item;
					items[j] = null;
				}
				else
				{
					map[j] = j;
				}
				target++;
			}
			else if (item != null)
			{
				if (item.IsPlain())
				{
					keyMap.Remove(item.Text);
				}
				items[j] = null;
			}
		}
		// Entries beyond counts.Length keep their Position and also slide down.
		if (items.Length > counts.Length)
		{
			for (int k = counts.Length; k < items.Length; k++)
			{
				CellText item = items[k];
				if (item != null)
				{
					if (k != target)
					{
						moved += item.Position;
					}
					count++;
					map[k] = target;
					item.Extra = target;
					items[k] = null;
					items[target] = item;
					target++;
				}
			}
		}
		return moved;
	}

	/// <summary>
	/// Doubles the array once when count + extra reaches its length; for example, length 16 with
	/// count 15 and extra 1 grows it to 32.
	/// </summary>
	private void EnsureCapacity(int extra)
	{
		if (count + extra >= items.Length)
		{
			CellText[] newItems = new CellText[items.Length * 2];
			for (int i = 0; i < items.Length; i++)
			{
				newItems[i] = items[i];
			}
			items = newItems;
		}
	}

	/// <summary>
	/// Finds an equal existing entry without changing any counts: plain entries by text, others by
	/// ahxe against formula or error entries. Returns null when nothing matches.
	/// </summary>
	public CellText Describe(CellText item)
	{
		if (item.IsPlain())
		{
			CellText existing = (CellText)keyMap[item.Text];
			if (existing != null)
			{
				return existing;
			}
		}
		else
		{
			CellData2 cellData = (CellData2)item;
			for (int i = 0; i < items.Length; i++)
			{
				CellText candidate = items[i];
				if (candidate != null && (candidate.IsFormula() || candidate.IsError()) && ((CellData2)candidate).ahxe(cellData))
				{
					return candidate;
				}
			}
		}
		return null;
	}

	internal void Prune()
	{
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] != null && items[i].Position <= 0)
			{
				CellText item = items[i];
				items[i] = null;
				freeSlots.lxu(i);
				if (item.IsPlain())
				{
					keyMap.Remove(item.Text);
				}
				count--;
			}
		}
	}

	/// <summary>
	/// A non-null text must be a key in keyMap, because the looked-up entry is used directly.
	/// </summary>
	internal void ReleaseKey(string text)
	{
		if (text != null)
		{
			CellText item = (CellText)keyMap[text];
			item.Position--;
			if (item.Position <= 0)
			{
				items[item.Extra] = null;
				keyMap.Remove(item.Text);
				count--;
				freeSlots.lxu(item.Extra);
			}
		}
	}

	/// <summary>
	/// runs is a series of 4-byte records with a ushort font index at bytes 2 and 3. Each found
	/// font is copied into target and its new index written, while a missing one becomes 0.
	/// </summary>
	internal CellText RemapStyle(CellText item, WorksheetCollection source, WorksheetCollection target)
	{
		byte[] runs = ((CellData2)item).ahxc();
		byte[] newRuns = new byte[runs.Length];
		Array.Copy(runs, 0, newRuns, 0, newRuns.Length);
		for (int i = 0; i < runs.Length; i += 4)
		{
			ushort fontIndex = BitConverter.ToUInt16(runs, i + 2);
			Font font = source.cjfg().ajdw(fontIndex);
			if (font == null)
			{
				Array.Copy(BitConverter.GetBytes(0), 0, newRuns, i + 2, 2);
				continue;
			}
			Font newFont = new Font(target, null, false);
			newFont.cetl(font, null);
			target.cjfg().ajdw(newFont);
			Array.Copy(BitConverter.GetBytes(newFont.cfev()), 0, newRuns, i + 2, 2);
		}
		return Intern(item.Text, newRuns);
	}

	/// <summary>
	/// Reuses a non-error formula entry that matches text and runs by adding a reference; otherwise
	/// stores a new CellData2 created with 1.
	/// </summary>
	internal CellText Intern(string text, byte[] runs)
	{
		CellText item = null;
		for (int i = 0; i < items.Length; i++)
		{
			item = items[i];
			if (item != null && !item.IsError() && item.IsFormula() && ((CellData2)item).ahwz(text, runs))
			{
				item.Position++;
				return item;
			}
		}
		item = new CellData2(text, runs, 1);
		if (freeSlots.lxt() == 0)
		{
			EnsureCapacity(1);
			items[count] = item;
			item.Extra = count++;
		}
		else
		{
			int slot = freeSlots.lxy();
			items[slot] = item;
			item.Extra = slot;
			count++;
		}
		return item;
	}

	/// <summary>
	/// Null runs turn cellData into a plain entry through Convert, freeing its slot. Otherwise a
	/// listed formula entry with matching runs absorbs cellData with one more reference. If none
	/// matches, cellData keeps its slot, takes the runs and is listed under its text.
	/// </summary>
	internal CellText Merge(CellData2 cellData, Font font, WorksheetCollection worksheets, SaveFormat format, Hashtable indexesByText)
	{
		byte[] runs = cellData.ahwz(font, worksheets);
		string text = cellData.Text;
		int slot = cellData.Extra;
		if (runs == null)
		{
			freeSlots.lxu(slot);
			items[slot] = null;
			count--;
			return Convert(text);
		}
		IndexList indexes = (IndexList)indexesByText[text];
		if (indexes == null)
		{
			indexes = new IndexList();
			indexesByText[text] = indexes;
		}
		else
		{
			for (int j = 0; j < indexes.lxt(); j++)
			{
				CellText item = items[indexes[j]];
				if (item == null || !item.IsFormula())
				{
					continue;
				}
				CellData2 existing = (CellData2)item;
				if (existing.ahxc(runs))
				{
					item.Position++;
					freeSlots.lxu(slot);
					items[slot] = null;
					count--;
					return existing;
				}
			}
		}
		cellData.ahwz(runs);
		cellData.ahwz((ArrayList)null);
		indexes.lxu(slot);
		return cellData;
	}

	/// <summary>
	/// Texts that start with a table-given prefix, each listed once, in SortedList key order.
	/// </summary>
	internal string[] GetSortedKeys()
	{
		SortedList sortedList = new SortedList();
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] != null && items[i].Text.StartsWith(StringTable.xjd(-300947717)))
			{
				sortedList[items[i].Text] = true;
			}
		}
		string[] keys = new string[sortedList.Count];
		sortedList.Keys.CopyTo(keys, 0);
		return keys;
	}
}
