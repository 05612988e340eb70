/*
 * Keeps an indexed list of Cell2 entries for one SheetCollection. Named parent entries are
 * followed by merged child entries that store the parent's index as their shared index. The add
 * methods search for a matching entry first and append only when none exists, returning the index
 * the caller should use; for named or linked cells this is the child's index. InitializeDefaults
 * seeds 21 built-in entries and registers those with a non-empty raw name with the owner's
 * listener.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class ItemCollection2 : CollectionBase
{
	internal ItemCollection2(SheetCollection owner)
	{
		this.owner = owner;
	}

	[IndexerName("mmp")]
	public Cell2 this[int index]
	{
		get
		{
			return (Cell2)this.InnerList[index];
		}
		set
		{
			this.InnerList[index] = value;
		}
	}

	internal int AddNode(Cell2 cell)
	{
		this.InnerList.Add(cell);
		return this.Count - 1;
	}

	internal Cell2 FindByName(string name)
	{
		for (int i = 0; i < this.Count; i++)
		{
			Cell2 cell = (Cell2)this.InnerList[i];
			if (cell.Name() == name)
			{
				return cell;
			}
		}
		return null;
	}

	/// <summary>
	/// Searches after parent index i for cell itself or a child of i with equal content, comparing
	/// while cell is flagged merged; with no match it appends a copy whose shared index is i, then
	/// restores cell's merged flag.
	/// </summary>
	internal int IndexOfOrInsertAfter(Cell2 cell, int i)
	{
		bool merged = cell.IsMerged();
		cell.SetMerged(true);
		for (int j = i + 1; j < this.Count; j++)
		{
			Cell2 other = (Cell2)this.InnerList[j];
			if (cell == other || (i == other.GetSharedIndex() && cell.EqualsByContent(other)))
			{
				return j;
			}
		}
		Cell2 copy = new Cell2(this.owner);
		copy.CopyFrom(cell);
		copy.SetSharedIndex(i);
		this.InnerList.Add(copy);
		cell.SetMerged(merged);
		return this.Count - 1;
	}

	/// <summary>
	/// Scans from the end down to index 16, so the first 16 entries are never matched; returns -1
	/// when none equals cell.
	/// </summary>
	internal int FindLastMatchIndex(Cell2 cell)
	{
		for (int i = this.InnerList.Count - 1; i >= 16; i--)
		{
			if (cell.EqualsByContent((Cell2)this.InnerList[i]))
			{
				return i;
			}
		}
		return -1;
	}

	public int AddOrMatchNode(Cell2 cell)
	{
		// A shared index of 0 or 4095 sends cell to the unnamed or named branches below instead of
		// the child handling.
		if (cell.GetSharedIndex() > 0 && cell.GetSharedIndex() != 4095)
		{
			// Child from another sheet: its parent is fetched from that sheet's links and matched
			// here by name; if absent, a parent copy is appended unmerged, followed by a merged
			// child copy pointing at it.
			if (cell.Sheet() != this.owner)
			{
				Cell2 linked = cell.Sheet().GetLinks()[cell.GetSharedIndex()];
				bool found = false;
				int num = 0;
				for (num = 0; num < this.InnerList.Count; num++)
				{
					Cell2 existing = (Cell2)this.InnerList[num];
					if (existing != null && existing.Name() == linked.Name())
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					Cell2 parent = new Cell2(this.owner);
					parent.CopyFrom(linked);
					parent.SetRawName(linked.Name());
					parent.SetMerged(false);
					this.InnerList.Add(parent);
					Cell2 child = new Cell2(this.owner);
					child.CopyFrom(cell);
					child.SetMerged(true);
					child.SetSharedIndex(this.InnerList.Count - 1);
					this.InnerList.Add(child);
					return this.InnerList.Count - 1;
				}
				// Reuse the first later entry that is cell itself or a child of parentIndex with
				// equal content; otherwise append a copy re-pointed at parentIndex.
				int parentIndex = num;
				num++;
				while (num < this.InnerList.Count)
				{
					Cell2 candidate = (Cell2)this.InnerList[num];
					if (cell == candidate || (parentIndex == candidate.GetSharedIndex() && cell.EqualsByContent(candidate)))
					{
						return num;
					}
					num++;
				}
				Cell2 copy = new Cell2(this.owner);
				copy.CopyFrom(cell);
				copy.SetSharedIndex(parentIndex);
				this.InnerList.Add(copy);
				return this.InnerList.Count - 1;
			}
			else
			{
				// Same-sheet child: the search starts just after its parent, so shared index 20
				// begins at 21, matching entries with the same shared index and equal content.
				int num3 = cell.GetSharedIndex() + 1;
				while (num3 < this.InnerList.Count)
				{
					Cell2 candidate = (Cell2)this.InnerList[num3];
					if (cell == candidate || (cell.GetSharedIndex() == candidate.GetSharedIndex() && cell.EqualsByContent(candidate)))
					{
						return num3;
					}
					num3++;
				}
				Cell2 copy = new Cell2(this.owner);
				copy.CopyFrom(cell);
				this.InnerList.Add(copy);
				return this.InnerList.Count - 1;
			}
		}
		else if (cell.Name() == null || cell.Name() == string.Empty)
		{
			// Unnamed cells first try entry 15, then search from the end down to 16 for a
			// non-child entry (shared index 0) with equal content.
			if (cell.EqualsByContent((Cell2)this.InnerList[15]))
			{
				return 15;
			}
			for (int i = this.InnerList.Count - 1; i >= 16; i--)
			{
				Cell2 candidate = (Cell2)this.InnerList[i];
				if (candidate.GetSharedIndex() == 0 && cell.EqualsByContent(candidate))
				{
					return i;
				}
			}
			Cell2 copy = new Cell2(this.owner);
			copy.CopyFrom(cell);
			this.InnerList.Add(copy);
			return this.InnerList.Count - 1;
		}
		else
		{
			bool found = false;
			int num4 = 0;
			// Named cells match by reference or name; a different object with the same name
			// replaces the old entry, so the list then holds the caller's instance.
			for (num4 = 0; num4 < this.InnerList.Count; num4++)
			{
				Cell2 existing = (Cell2)this.InnerList[num4];
				if (existing != null && (existing == cell || existing.Name() == cell.Name()))
				{
					if (existing != cell)
					{
						this.InnerList[num4] = cell;
					}
					found = true;
					break;
				}
			}
			// New name: cell itself goes in as an unmerged parent, followed by a merged child copy
			// with style flags 0 pointing at it, and the child's index is returned.
			if (!found)
			{
				cell.SetMerged(false);
				this.InnerList.Add(cell);
				Cell2 child = new Cell2(this.owner);
				child.CopyFrom(cell);
				child.SetMerged(true);
				child.SetStyleFlags(0);
				child.SetSharedIndex(this.InnerList.Count - 1);
				this.InnerList.Add(child);
				return this.InnerList.Count - 1;
			}
			int parentIndex = num4;
			// Cell is flagged merged and its style flags saved for comparison with the parent's
			// children; it is unmerged again before returning on either a match or an append.
			cell.SetMerged(true);
			byte flags = cell.GetStyleFlags();
			num4++;
			while (num4 < this.InnerList.Count)
			{
				Cell2 candidate = (Cell2)this.InnerList[num4];
				if (candidate != null && candidate.GetSharedIndex() == parentIndex && candidate.ContentEquals(cell, flags))
				{
					cell.SetMerged(false);
					return num4;
				}
				num4++;
			}
			Cell2 copy = new Cell2(this.owner);
			copy.CopyFrom(cell);
			copy.SetMerged(true);
			copy.SetStyleFlags(0);
			copy.SetSharedIndex(parentIndex);
			this.InnerList.Add(copy);
			cell.SetMerged(false);
			cell.SetStyleFlags(flags);
			return this.InnerList.Count - 1;
		}
	}

	internal int AppendDetached(Cell2 cell)
	{
		cell.SetMerged(false);
		this.InnerList.Add(cell);
		return this.Count - 1;
	}

	/// <summary>
	/// Matches by reference or name, swaps in cell when it is a different object, otherwise
	/// appends; cell is unmerged in every case.
	/// </summary>
	internal int AddOrReplaceNode(Cell2 cell)
	{
		cell.SetMerged(false);
		for (int i = 0; i < this.InnerList.Count; i++)
		{
			Cell2 existing = (Cell2)this.InnerList[i];
			if (existing != null && (existing == cell || existing.Name() == cell.Name()))
			{
				if (existing != cell)
				{
					this.InnerList[i] = cell;
				}
				return i;
			}
		}
		this.InnerList.Add(cell);
		return this.Count - 1;
	}

	/// <summary>
	/// An existing same-named entry is kept and its index returned, yet cell is still flagged
	/// unmerged even when it is not stored.
	/// </summary>
	internal int IndexOfOrAdd(Cell2 cell)
	{
		cell.SetMerged(false);
		for (int i = 0; i < this.InnerList.Count; i++)
		{
			Cell2 existing = (Cell2)this.InnerList[i];
			if (existing != null && (existing == cell || existing.Name() == cell.Name()))
			{
				return i;
			}
		}
		this.InnerList.Add(cell);
		return this.Count - 1;
	}

	internal int AddOrReplaceIndex(Cell2 cell)
	{
		cell.SetMerged(false);
		for (int i = 0; i < this.InnerList.Count; i++)
		{
			Cell2 existing = (Cell2)this.InnerList[i];
			if (existing != null && (existing == cell || existing.Name() == cell.Name()))
			{
				if (existing != cell)
				{
					this.InnerList[i] = cell;
				}
				return i;
			}
		}
		this.InnerList.Add(cell);
		return this.Count - 1;
	}

	internal void AppendCopies(ItemCollection2 source)
	{
		for (int i = 0; i < source.Count; i++)
		{
			Cell2 copy = new Cell2(this.owner);
			Cell2 original = (Cell2)source.InnerList[i];
			copy.CopyFrom(original);
			copy.SetRawName(original.Name());
			this.InnerList.Add(copy);
		}
	}

	/// <summary>
	/// Adds five styles numbered 0 to 4: at i == 4 the counter jumps to 5, which ends the loop
	/// after that add.
	/// </summary>
	internal void AddStandardSlots()
	{
		for (int i = 0; i < 5; i++)
		{
			CellStyle style = new CellStyle(this.owner, null, false);
			style.SetIndexNumber(i);
			if (i == 4)
			{
				i = 5;
			}
			this.owner.GetItemList().Add(style);
		}
	}

	internal void InitializeDefaults()
	{
		int i;
		for (i = 0; i < 5; i++)
		{
			CellStyle style = new CellStyle(this.owner, null, false);
			style.SetIndexNumber(i);
			if (i == 4)
			{
				i = 5;
			}
			this.owner.GetItemList().Add(style);
		}
		// Seeded order: index 0 is a named entry with flags 252, indices 1 to 4 are unnamed with
		// flags 8, and the loop fills 5 to 20, so its step 10 lands at index 15, the merged entry
		// with flags 0 that AddOrMatchNode checks for unnamed cells.
		Cell2 item = new Cell2(this.owner);
		item.SetMerged(false);
		item.SetRawName(StringTable2.GetString(1901556888));
		item.Annotations().SetIndexNumber(0);
		item.SetFormatCode(0);
		item.SetStyleFlags(252);
		this.InnerList.Add(item);
		for (i = 0; i < 2; i++)
		{
			Cell2 item2 = new Cell2(this.owner);
			item2.SetMerged(false);
			item2.Annotations().SetIndexNumber(1);
			item2.SetFormatCode(0);
			item2.SetStyleFlags(8);
			this.InnerList.Add(item2);
		}
		for (i = 0; i < 2; i++)
		{
			Cell2 item3 = new Cell2(this.owner);
			item3.SetMerged(false);
			item3.Annotations().SetIndexNumber(2);
			item3.SetFormatCode(0);
			item3.SetStyleFlags(8);
			this.InnerList.Add(item3);
		}
		for (i = 0; i < 16; i++)
		{
			Cell2 cell = new Cell2(this.owner);
			cell.Annotations().SetIndexNumber(0);
			if (i == 10)
			{
				cell.SetMerged(true);
			}
			else
			{
				cell.SetMerged(false);
			}
			switch (i)
			{
			case 10:
				cell.SetStyleFlags(0);
				break;
			case 11:
				cell.SetFormatCode(9);
				cell.SetRawName(StringTable2.GetString(1901498433));
				cell.SetStyleFlags(4);
				break;
			case 12:
				cell.SetFormatCode(44);
				cell.SetRawName(StringTable2.GetString(1901498447));
				cell.SetStyleFlags(4);
				break;
			case 13:
				cell.SetFormatCode(42);
				cell.SetRawName(StringTable2.GetString(1901498492));
				cell.SetStyleFlags(4);
				break;
			case 14:
				cell.SetFormatCode(43);
				cell.SetRawName(StringTable2.GetString(1901498385));
				cell.SetStyleFlags(4);
				break;
			case 15:
				cell.SetFormatCode(41);
				cell.SetRawName(StringTable2.GetString(1901498397));
				cell.SetStyleFlags(4);
				break;
			default:
				cell.SetStyleFlags(8);
				break;
			}
			this.InnerList.Add(cell);
		}
		for (i = 0; i < this.InnerList.Count; i++)
		{
			Cell2 cell = (Cell2)this.InnerList[i];
			if (cell.RawName() != null && cell.RawName() != string.Empty)
			{
				this.owner.GetListener().Register(cell);
			}
		}
	}

	private SheetCollection owner;
}
