/*
 * Interns strings so that equal text, whether from a string or a char range, yields one shared
 * instance. Both entry points compute the same seeded hash and walk the bucket chain, comparing
 * hash and then text. A new entry is added only on a miss, and the bucket array doubles once it
 * fills.
 */
using System;

internal sealed class NameTable
{
	private sealed class PoolEntry
	{
		internal readonly int Hash;
		internal readonly string Value;
		internal NameTable.PoolEntry Next;
		public PoolEntry(string c, int e, NameTable.PoolEntry g)
		{
			this.Value = c;
			this.Hash = e;
			this.Next = g;
		}
	}
	private int count;
	private NameTable.PoolEntry[] buckets;
	private int seed;
	/// <summary>
	/// The bucket index is hash &amp; mask, so the bucket count stays a power of two (32 at start).
	/// Masking also keeps negative hashes in range.
	/// </summary>
	private int mask = 31;
	public NameTable()
	{
		this.buckets = new NameTable.PoolEntry[this.mask + 1];
		// Seeding from the tick count makes bucket placement differ between instances and runs.
		this.seed = Environment.TickCount;
	}
	public string Intern(string c)
	{
		if (c == null)
		{
			return string.Empty;
		}
		int length = c.Length;
		if (length == 0)
		{
			return string.Empty;
		}
		int hash = length + this.seed;
		for (int i = 0; i < c.Length; i++)
		{
			hash += (hash << 7 ^ (int)c[i]);
		}
		hash -= hash >> 17;
		hash -= hash >> 11;
		hash -= hash >> 5;
		for (NameTable.PoolEntry entry = this.buckets[hash & this.mask]; entry != null; entry = entry.Next)
		{
			if (entry.Hash == hash && entry.Value.Equals(c))
			{
				return entry.Value;
			}
		}
		return this.AddEntry(c, hash);
	}
	/// <summary>
	/// Hashes c[e..e+g) exactly as Intern hashes a string, so each method finds the other's
	/// entries. A g of zero returns the empty string without reading c.
	/// </summary>
	public string InternChars(char[] c, int e, int g)
	{
		if (g == 0)
		{
			return string.Empty;
		}
		int hash = g + this.seed;
		hash += (hash << 7 ^ (int)c[e]);
		int end = e + g;
		for (int i = e + 1; i < end; i++)
		{
			hash += (hash << 7 ^ (int)c[i]);
		}
		hash -= hash >> 17;
		hash -= hash >> 11;
		hash -= hash >> 5;
		for (NameTable.PoolEntry entry = this.buckets[hash & this.mask]; entry != null; entry = entry.Next)
		{
			if (entry.Hash == hash && NameTable.TextEquals(entry.Value, c, e, g))
			{
				return entry.Value;
			}
		}
		return this.AddEntry(new string(c, e, g), hash);
	}
	private string AddEntry(string c, int e)
	{
		int index = e & this.mask;
		NameTable.PoolEntry entry = new NameTable.PoolEntry(c, e, this.buckets[index]);
		this.buckets[index] = entry;
		// Grows when the entry count reaches the bucket count: the 32nd insert into 32 buckets
		// raises the mask to 63.
		if (this.count++ == this.mask)
		{
			this.Grow();
		}
		return entry.Value;
	}
	private void Grow()
	{
		int newMask = this.mask * 2 + 1;
		NameTable.PoolEntry[] oldBuckets = this.buckets;
		NameTable.PoolEntry[] newBuckets = new NameTable.PoolEntry[newMask + 1];
		for (int i = 0; i < oldBuckets.Length; i++)
		{
			for (NameTable.PoolEntry entry = oldBuckets[i]; entry != null; )
			{
				int index = entry.Hash & newMask;
				NameTable.PoolEntry next = entry.Next;
				entry.Next = newBuckets[index];
				newBuckets[index] = entry;
				entry = next;
			}
		}
		this.buckets = newBuckets;
		this.mask = newMask;
	}
	private static bool TextEquals(string c, char[] e, int g, int i)
	{
		if (c.Length != i)
		{
			return false;
		}
		for (int j = 0; j < c.Length; j++)
		{
			if (c[j] != e[g + j])
			{
				return false;
			}
		}
		return true;
	}
}
