/*
 * Keeps PropertyEntry objects in insertion order and finds them by name case-insensitively,
 * comparing ToLower forms under the current culture. Adding does not check for duplicate names, so
 * lookups by name return the first match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Finance.Xbrl;

internal abstract class NamedItemCollection : IEnumerable
{
	private ArrayList items = new ArrayList();

	public int GetCount()
	{
		return this.items.Count;
	}

	public virtual PropertyEntry this[string name]
	{
		get
		{
			// Names rejected by Checks.ewq raise ProcessingException; a valid name with no match
			// returns null instead of throwing.
			if (!Checks.ewq(name))
			{
				throw new ProcessingException(ErrorCode.fda, StringTable2.fmp(1901554300));
			}
			Checks.ewq(name, StringTable2.fmp(1901547051));
			for (int i = 0; i < this.items.Count; i++)
			{
				PropertyEntry entry = (PropertyEntry)this.items[i];
				if (entry.GetName().ToLower() == name.ToLower())
				{
					return entry;
				}
			}
			return null;
		}
	}

	public PropertyEntry ItemAt(int index)
	{
		return (PropertyEntry)this.items[index];
	}

	public IEnumerator GetEnumerator()
	{
		return this.items.GetEnumerator();
	}

	internal PropertyEntry AddItem(BlockKind kind, int index, string name, object value, bool flag)
	{
		PropertyEntry entry = new PropertyEntry(this, kind, index, name, value, flag);
		this.items.Add(entry);
		return entry;
	}

	internal PropertyEntry AddItem(PropertyEntry entry)
	{
		this.items.Add(entry);
		return entry;
	}

	public bool Contains(string name)
	{
		int index = this.IndexOf(name);
		return index != -1;
	}

	public int IndexOf(string name)
	{
		for (int i = 0; i < this.items.Count; i++)
		{
			PropertyEntry entry = (PropertyEntry)this.items[i];
			if (entry.GetName().ToLower() == name.ToLower())
			{
				return i;
			}
		}
		return -1;
	}

	public void Remove(string name)
	{
		Checks.ewq(name, StringTable2.fmp(1901547051));
		// A name that is not found is ignored.
		int num = this.IndexOf(name);
		if (num != -1)
		{
			this.RemoveAt(num);
		}
	}

	/// <summary>
	/// After removing the entry, also removes the first remaining entry whose flag bit is set and
	/// whose base flags equal the removed entry's raw flags, so at most one companion entry goes
	/// with it.
	/// </summary>
	public void RemoveAt(int index)
	{
		PropertyEntry entry = this.ItemAt(index);
		this.items.RemoveAt(index);
		for (int i = 0; i < this.GetCount(); i++)
		{
			PropertyEntry other = this.ItemAt(i);
			if (other.HasFlagBit() && other.GetBaseFlags() == entry.GetRawFlags())
			{
				this.items.RemoveAt(i);
				return;
			}
		}
	}

	public void Clear()
	{
		this.items.Clear();
	}

	internal virtual NamedItemCollection Clone()
	{
		// MemberwiseClone alone would share the list, so the copy gets a new ArrayList filled with
		// clones of each entry.
		NamedItemCollection copy = (NamedItemCollection)base.MemberwiseClone();
		copy.items = new ArrayList();
		for (int i = 0; i < this.items.Count; i++)
		{
			PropertyEntry entry = (PropertyEntry)this.items[i];
			copy.items.Add(entry.Clone());
		}
		return copy;
	}
}
