/*
 * Keeps Context7 values under names that match without regard to case, in a plain list searched
 * front to back. Each entry caches the hash of its upper-cased name so a lookup can reject most
 * entries before comparing strings. Add appends even if the name already exists, while the
 * indexer's setter replaces the first match or appends.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class NamedCollection : System.Collections.ICollection
{
	private sealed class NamedEntry
	{
		private Context7 value;

		private readonly string name;

		/// <summary>
		/// -1 marks a hash not yet computed; the name is readonly, so a cached value stays valid.
		/// </summary>
		private int hashCode = -1;

		public NamedEntry(string name, Context7 value)
		{
			SetValue(value);
			this.name = name;
		}

		public string GetName()
		{
			return name;
		}

		public Context7 GetValue()
		{
			return value;
		}

		public void SetValue(Context7 value)
		{
			this.value = value;
		}

		/// <summary>
		/// Matching compares the upper-case names.
		/// </summary>
		public bool MatchesName(string name)
		{
			string upperName = name.ToUpper();
			return GetHashCode() == upperName.GetHashCode() && GetName().ToUpper() == upperName;
		}

		public override bool Equals(object obj)
		{
			NamedEntry other = obj as NamedEntry;
			if (other == null)
			{
				return false;
			}
			if ((object)this == other)
			{
				return true;
			}
			return GetHashCode() == other.GetHashCode() && GetName().ToUpper() == other.GetName().ToUpper();
		}

		public override int GetHashCode()
		{
			if (hashCode == -1)
			{
				hashCode = GetName().ToUpper().GetHashCode();
			}
			return hashCode;
		}
	}

	private List<NamedEntry> entries = new List<NamedEntry>();

	internal Context7 this[string name]
	{
		get
		{
			// A missing name makes Find return null, so reading it throws NullReferenceException;
			// check Contains first.
			return Find(name).GetValue();
		}
		set
		{
			Set(name, value);
		}
	}

	/// <summary>
	/// Enumeration yields the private NamedEntry objects, not the stored values.
	/// </summary>
	IEnumerator IEnumerable.GetEnumerator()
	{
		return entries.GetEnumerator();
	}

	void System.Collections.ICollection.CopyTo(Array array, int index)
	{
		((ICollection)entries).CopyTo(array, index);
	}

	public void Add(string name, Context7 value)
	{
		Add(new NamedEntry(name, value));
	}

	/// <summary>
	/// Only the first entry with the name is removed; duplicates added through Add remain.
	/// </summary>
	public void Remove(string name)
	{
		NamedEntry entry = Find(name);
		if (entry != null)
		{
			entries.Remove(entry);
		}
	}

	public bool Contains(string name)
	{
		return Find(name) != null;
	}

	private void Add(NamedEntry entry)
	{
		entries.Add(entry);
	}

	private void Set(string name, Context7 value)
	{
		NamedEntry entry = Find(name);
		if (entry == null)
		{
			Add(name, value);
		}
		else
		{
			entry.SetValue(value);
		}
	}

	private NamedEntry Find(string name)
	{
		foreach (NamedEntry item in entries)
		{
			if (item.MatchesName(name))
			{
				return item;
			}
		}
		return null;
	}

	public int Count
	{
		get
		{
			return entries.Count;
		}
	}

	object System.Collections.ICollection.SyncRoot
	{
		get
		{
			return ((ICollection)entries).SyncRoot;
		}
	}

	bool System.Collections.ICollection.IsSynchronized
	{
		get
		{
			return ((ICollection)entries).IsSynchronized;
		}
	}
}
