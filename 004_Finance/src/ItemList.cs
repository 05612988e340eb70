/*
 * Stores CellRange2 items in insertion order, with AddItem returning each new index, plus an int
 * of FieldFlags bits; GetItem and RemoveItemAt throw a ProcessingException with IndexOutOfRange
 * for an index below 0 or not below the count.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class ItemList
{
	internal ItemList()
	{
	}

	public bool IsFlagClear(FieldFlags flag)
	{
		return (this.flags & (int)flag) == 0;
	}

	/// <summary>
	/// The second argument clears the bit when true and sets it when false; IsFlagClear reports
	/// true while the bit is 0.
	/// </summary>
	public void SetFlag(FieldFlags flag, bool clear)
	{
		if (clear)
		{
			this.flags &= ~(int)flag;
			return;
		}
		this.flags |= (int)flag;
	}

	public int GetCount()
	{
		return this.items.Count;
	}

	public int AddItem(CellRange2 item)
	{
		this.items.Add(item);
		return this.items.Count - 1;
	}

	public CellRange2 GetItem(int index)
	{
		if (index < 0 || index >= this.items.Count)
		{
			throw new ProcessingException(ErrorCode.IndexOutOfRange, StringTable2.GetString(1901532761));
		}
		return (CellRange2)this.items[index];
	}

	public void RemoveItemAt(int index)
	{
		if (index < 0 || index >= this.items.Count)
		{
			throw new ProcessingException(ErrorCode.IndexOutOfRange, StringTable2.GetString(1901532761));
		}
		this.items.RemoveAt(index);
	}

	internal int flags;

	internal ArrayList items = new ArrayList();
}
