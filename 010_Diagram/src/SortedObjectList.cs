/*
 * Map from int keys to objects kept in two parallel arrays sorted by key, with count marking how
 * many leading slots are used. Lookups binary-search the keys over [0, count) through
 * ArrayHelper2.BinarySearch. A negative result is taken as the complement of the insertion index,
 * which InsertAt uses to shift later entries right and keep the order. Growth doubles the
 * capacity, starting from 16.
 */
using System;
using System.Diagnostics;

[DebuggerStepThrough()]
internal sealed class SortedObjectList
{
	private int[] keys;
	private object[] values;
	private int count;
	public SortedObjectList()
	{
		keys = new int[16];
		values = new object[16];
	}

	public SortedObjectList(int e)
	{
		if (e < 0)
		{
			throw new ArgumentOutOfRangeException(StringTable.GetString2(-231346297));
		}
		keys = new int[e];
		values = new object[e];
	}

	/// <summary>
	/// A duplicate key throws here, whereas the indexer setter replaces the existing value.
	/// </summary>
	public void Insert(int e, object f)
	{
		int i = ArrayHelper2.BinarySearch(keys, 0, count, e);
		if (i >= 0)
		{
			throw new ArgumentException(StringTable.GetString2(-231346278));
		}
		InsertAt(~i, e, f);
	}

	public int GetCapacity()
	{
		return keys.Length;
	}

	/// <summary>
	/// A capacity below count throws. Zero, allowed only when the list is empty, resets to 16 slots
	/// rather than 0, so TrimToSize on an empty list leaves capacity 16.
	/// </summary>
	public void SetCapacity(int e)
	{
		if (e != keys.Length)
		{
			if (e < count)
			{
				throw new ArgumentOutOfRangeException(StringTable.GetString2(-231346582));
			}
			if (e > 0)
			{
				int[] f = new int[e];
				object[] i = new object[e];
				if (count > 0)
				{
					Array.Copy(keys, 0, f, 0, count);
					Array.Copy(values, 0, i, 0, count);
				}
				keys = f;
				values = i;
			}
			else
			{
				keys = new int[16];
				values = new object[16];
			}
		}
	}

	public int GetCount()
	{
		return count;
	}

	public void Clear()
	{
		count = 0;
		keys = new int[16];
		values = new object[16];
	}

	/// <summary>
	/// The clone keeps the capacity but none of the entries: it gets fresh empty arrays and a count
	/// of 0.
	/// </summary>
	public SortedObjectList Clone()
	{
		SortedObjectList e = (SortedObjectList)MemberwiseClone();
		e.count = 0;
		e.keys = new int[keys.Length];
		e.values = new object[values.Length];
		return e;
	}

	public bool ContainsKey(int e)
	{
		return IndexOfKey(e) >= 0;
	}

	/// <summary>
	/// Same result as ContainsKey.
	/// </summary>
	public bool HasKey(int e)
	{
		return IndexOfKey(e) >= 0;
	}

	public bool ContainsValue(object e)
	{
		return IndexOfValue(e) >= 0;
	}

	/// <summary>
	/// Example: a list created with capacity 0 grows to 16 and one with 16 grows to 32; the
	/// requested minimum wins if it is larger.
	/// </summary>
	private void EnsureCapacity(int e)
	{
		int f = keys.Length == 0 ? 16 : keys.Length * 2;
		if (f < e)
		{
			f = e;
		}
		SetCapacity(f);
	}

	public object GetValueAt(int e)
	{
		if (e < 0 || e >= count)
		{
			throw new ArgumentOutOfRangeException(StringTable.GetString2(-231346563));
		}
		return values[e];
	}

	public int GetKeyAt(int e)
	{
		if (e < 0 || e >= count)
		{
			throw new ArgumentOutOfRangeException(StringTable.GetString2(-231346576));
		}
		return keys[e];
	}

	/// <summary>
	/// A missing key reads as null, the same as a stored null; setting a missing key inserts it in
	/// sorted position.
	/// </summary>
	public object this[int e]
	{
		get
		{
			int f = IndexOfKey(e);
			if (f < 0)
			{
				return null;
			}
			return values[f];
		}
		set
		{
			int f = ArrayHelper2.BinarySearch(keys, 0, count, e);
			if (f >= 0)
			{
				values[f] = value;
				return;
			}
			InsertAt(~f, e, value);
		}
	}

	public int IndexOfKey(int e)
	{
		int f = ArrayHelper2.BinarySearch(keys, 0, count, e);
		if (f < 0)
		{
			return -1;
		}
		return f;
	}

	/// <summary>
	/// Uses Equals across the used slots only, so slots past count are never matched.
	/// </summary>
	public int IndexOfValue(object e)
	{
		return System.Array.IndexOf(values, e, 0, count);
	}

	private void InsertAt(int e, int f, object i)
	{
		if (count == keys.Length)
		{
			EnsureCapacity(count + 1);
		}
		if (e < count)
		{
			System.Array.Copy(keys, e, keys, e + 1, count - e);
			System.Array.Copy(values, e, values, e + 1, count - e);
		}
		keys[e] = f;
		values[e] = i;
		count++;
	}

	/// <summary>
	/// Shifts later entries left and clears the vacated last slot so it no longer holds a
	/// reference.
	/// </summary>
	public void RemoveAt(int e)
	{
		if (e < 0 || e >= count)
		{
			throw new ArgumentOutOfRangeException(StringTable.GetString2(-231346613));
		}
		count--;
		if (e < count)
		{
			System.Array.Copy(keys, e + 1, keys, e, count - e);
			System.Array.Copy(values, e + 1, values, e, count - e);
		}
		keys[count] = 0;
		values[count] = null;
	}

	/// <summary>
	/// A missing key is silently ignored.
	/// </summary>
	public void Remove(int e)
	{
		int f = IndexOfKey(e);
		if (f >= 0)
		{
			RemoveAt(f);
		}
	}

	public void SetValueAt(int e, object f)
	{
		if (e < 0 || e >= count)
		{
			throw new ArgumentOutOfRangeException(StringTable.GetString2(-231346594));
		}
		values[e] = f;
	}

	public void TrimToSize()
	{
		SetCapacity(count);
	}
}
