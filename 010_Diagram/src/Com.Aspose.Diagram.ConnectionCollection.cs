/*
 * Growable object list over an array with a separate count. Inserts shift later items right,
 * removals shift them left and null the freed slot, and every search goes through Find in either
 * direction. Slots at count and beyond hold no live items. Capacity grows on insert and shrinks
 * only through TrimToSize.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml.XPath;

internal sealed class ObjectList
{
	protected object[] items;

	protected int count;

	public ObjectList()
	{
		this.items = new object[2];
	}

	public ObjectList(int capacity)
	{
		this.items = new object[capacity];
	}

	/// <summary>
	/// The given array becomes the storage without copying, and its first count slots become the
	/// items.
	/// </summary>
	public ObjectList(object[] items, int count)
	{
		if (items == null)
		{
			throw new ArgumentException(StringTable.GetString2(-231421208));
		}
		if (count < 0 || count > items.Length)
		{
			throw new ArgumentException(StringTable.GetString2(-231421239) + count + StringTable.GetString2(-231421302) + items.Length + StringTable.GetString2(-231417482));
		}
		this.items = items;
		this.count = count;
	}

	public void Add(object item)
	{
		this.Insert(item, this.count);
	}

	public int Count()
	{
		return this.count;
	}

	public void SetCount(int newCount)
	{
		// SetCount only moves the boundary, so raising it exposes whatever those slots already
		// hold.
		if (newCount < 0 || newCount > this.items.Length)
		{
			throw new ArgumentException(StringTable.GetString2(-231421239) + newCount + StringTable.GetString2(-231421302) + this.items.Length + StringTable.GetString2(-231417482));
		}
		this.count = newCount;
	}

	public void Insert(object item, int index)
	{
		// The index may equal count, which appends; Add relies on that.
		if (index < 0 || index > this.count)
		{
			throw new ArgumentException(StringTable.GetString2(-231421295) + index + StringTable.GetString2(-231421610) + this.count + StringTable.GetString2(-231417482));
		}
		this.EnsureCapacity(this.count + 1);
		for (int num = this.count; num > index; num--)
		{
			this.items[num] = this.items[num - 1];
		}
		this.items[index] = item;
		this.count++;
	}

	public void EnsureCapacity(int capacity)
	{
		if (capacity > this.items.Length)
		{
			// Growth doubles the array, or jumps to the needed size if that is larger. A full list
			// of 2 grows to 4, and a zero-length array grows straight to 1.
			int num = 2 * this.items.Length;
			if (num < capacity)
			{
				num = capacity;
			}
			object[] array = new object[num];
			for (int i = 0; i < this.count; i++)
			{
				array[i] = this.items[i];
			}
			this.items = array;
		}
	}

	public int Capacity()
	{
		return this.items.Length;
	}

	private int Find(object item, int start, bool forward)
	{
		// A start outside the items returns -1 instead of throwing, so LastIndexOf on an empty
		// list, which starts at -1, gives -1.
		if (start < 0 || start >= this.count)
		{
			return -1;
		}
		if (forward)
		{
			// A null item matches null slots. Otherwise the item's own Equals decides each match.
			if (item == null)
			{
				while (start < this.count)
				{
					if (this.items[start] == null)
					{
						return start;
					}
					start++;
				}
			}
			else
			{
				while (start < this.count)
				{
					if (item.Equals(this.items[start]))
					{
						return start;
					}
					start++;
				}
			}
		}
		else if (item == null)
		{
			while (start >= 0)
			{
				if (this.items[start] == null)
				{
					return start;
				}
				start--;
			}
		}
		else
		{
			while (start >= 0)
			{
				if (item.Equals(this.items[start]))
				{
					return start;
				}
				start--;
			}
		}
		return -1;
	}

	public int Remove(object item)
	{
		// Only the first match from the front is removed, and its index, or -1, is returned.
		int num = this.Find(item, 0, true);
		if (num >= 0)
		{
			this.RemoveAt(num);
		}
		return num;
	}

	public object RemoveAt(int index)
	{
		// Bad indexes here and in GetAt and SetAt throw ArgumentException.
		if (index < 0 || index >= this.count)
		{
			throw new ArgumentException(StringTable.GetString2(-231421658) + index + StringTable.GetString2(-231421610) + this.count + StringTable.GetString2(-231417482));
		}
		object result = this.items[index];
		for (int num = index + 1; num < this.count; num++)
		{
			this.items[num - 1] = this.items[num];
		}
		// After the count drops, the slot that held the last item is set to null.
		this.items[this.count = this.count - 1] = null;
		return result;
	}

	public object GetAt(int index)
	{
		if (index < 0 || index >= this.count)
		{
			throw new ArgumentException(StringTable.GetString2(-231421658) + index + StringTable.GetString2(-231421610) + this.count + StringTable.GetString2(-231417482));
		}
		return this.items[index];
	}

	public object SetAt(object item, int index)
	{
		if (index < 0 || index >= this.count)
		{
			throw new ArgumentException(StringTable.GetString2(-231421658) + index + StringTable.GetString2(-231421610) + this.count + StringTable.GetString2(-231417482));
		}
		object result = this.items[index];
		this.items[index] = item;
		return result;
	}

	public bool Contains(object item)
	{
		return this.Find(item, 0, true) >= 0;
	}

	public bool IsEmpty()
	{
		return this.count == 0;
	}

	public void TrimToSize()
	{
		// Trimming copies the live items into an array of exactly count length. An empty list gets
		// a zero-length array, which the next insert grows to 1.
		if (this.count < this.items.Length)
		{
			object[] array = new object[this.count];
			for (int num = 0; num < this.count; num++)
			{
				array[num] = this.items[num];
			}
			this.items = array;
		}
	}

	public int IndexOf(object item)
	{
		return this.Find(item, 0, true);
	}

	public int IndexOf(object item, int start)
	{
		return this.Find(item, start, true);
	}

	public int LastIndexOf(object item)
	{
		return this.Find(item, this.count - 1, false);
	}

	public int LastIndexOf(object item, int start)
	{
		return this.Find(item, start, false);
	}
}
