/*
 * Lock-guarded intern pool of reference values, built as a chained hash table whose bucket count
 * is always mask + 1. Find and GetOrAdd search the chain at hash & mask under one lock, and
 * GetOrAdd pushes a new head entry when no equal value exists. The stored hash comes from the
 * item's own GetHashCode while equality is decided by comparer, so the two must agree. Subclasses
 * may call GetBucket and AddEntry directly but must wrap them in EnterLock and ExitLock
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal abstract class InternTable<T> where T : class, IEquatable<T>
{
	protected sealed class Entry
	{
		public T Value;

		public int Hash;

		public InternTable<T>.Entry Next;

		internal Entry(T item, int hashCode, InternTable<T>.Entry next)
		{
			Value = item;
			Hash = hashCode;
			Next = next;
		}

		private string GetDisplayText()
		{
			if (Value == null)
			{
				return StringTable5.Lookup(-844753787);
			}
			return Value.ToString();
		}
	}

	private readonly IEqualityComparer<T> comparer;

	private Entry[] buckets;

	private int count;

	private int mask;

	private object syncRoot = new object();

	protected InternTable(IList<T> collection, IEqualityComparer<T> comparer, int desiredCapacity)
		: this(comparer, desiredCapacity)
	{
		// Duplicates in collection collapse to the first occurrence.
		int itemCount = collection.Count;
		for (int i = 0; i < itemCount; i++)
		{
			GetOrAdd(collection[i]);
		}
	}

	/// <summary>
	/// desiredCapacity becomes the mask, so it should be one less than a power of two (7 gives 8
	/// buckets); for a non-negative mask, hash &amp; mask always indexes inside the array, even for
	/// negative hashes.
	/// </summary>
	protected InternTable(IEqualityComparer<T> comparer, int desiredCapacity)
	{
		mask = desiredCapacity;
		buckets = new Entry[desiredCapacity + 1];
		this.comparer = comparer;
	}

	public T Find(T item)
	{
		if (item == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-845016899));
		}
		int hashCode = item.GetHashCode();
		EnterLock();
		for (Entry next = buckets[hashCode & mask]; next != null; next = next.Next)
		{
			if (next.Hash == hashCode && comparer.Equals(next.Value, item))
			{
				ExitLock();
				return next.Value;
			}
		}
		ExitLock();
		return null;
	}

	public LookupResult<T> GetOrAdd(T item)
	{
		if (item == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-845016766));
		}
		int hashCode = item.GetHashCode();
		EnterLock();
		for (Entry next = buckets[hashCode & mask]; next != null; next = next.Next)
		{
			if (next.Hash == hashCode && comparer.Equals(next.Value, item))
			{
				ExitLock();
				return new LookupResult<T>(next.Value, false);
			}
		}
		item = AddEntry(item, hashCode);
		ExitLock();
		return new LookupResult<T>(item, true);
	}

	protected Entry GetBucket(int hash)
	{
		return buckets[hash & mask];
	}

	protected T AddEntry(T item, int hashCode)
	{
		int num = hashCode & mask;
		Entry value = new Entry(item, hashCode, buckets[num]);
		buckets[num] = value;
		// Growth happens once count reaches the bucket count: with mask 7, the eighth add sees
		// num2 == 7 and doubles to 16 buckets with mask 15.
		int num2 = count;
		count = num2 + 1;
		if (num2 == mask)
		{
			Resize();
		}
		return value.Value;
	}

	private void Resize()
	{
		int num = mask * 2 + 1;
		Entry[] array = buckets;
		Entry[] array2 = new Entry[num + 1];
		// Entries are relinked rather than copied, and each chain comes out in reverse order.
		for (int i = 0; i < array.Length; i++)
		{
			Entry entry = array[i];
			while (entry != null)
			{
				int hash = entry.Hash & num;
				Entry next = entry.Next;
				entry.Next = array2[hash];
				array2[hash] = entry;
				entry = next;
			}
		}
		buckets = array2;
		mask = num;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	protected void EnterLock()
	{
		System.Threading.Monitor.Enter(syncRoot);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	protected void ExitLock()
	{
		System.Threading.Monitor.Exit(syncRoot);
	}

	private string GetDebugText()
	{
		return string.Format(StringTable5.Lookup(-845016745), typeof(T), count);
	}

	public void EnsureUnique()
	{
		List<T> list = new List<T>();
		for (int i = 0; i < buckets.Length; i++)
		{
			for (Entry next = buckets[i]; next != null; next = next.Next)
			{
				list.Add(next.Value);
			}
		}
		// Grouping uses the default equality for T rather than comparer, and this scan does not
		// take the lock.
		if (list.GroupBy((T x) => x).Where((IGrouping<T, T> xs) => xs.Count() > 1).ToArray()
			.Length != 0)
		{
			throw new ApplicationException();
		}
	}

	public int GetCount()
	{
		return count;
	}
}
