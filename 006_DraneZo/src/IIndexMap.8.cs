/*
 * Maps uint keys to IndexedItem values, with reverse lookup, key listing, per-key counts, removal,
 * and Optimize and Compact upkeep calls.
 */
using System.Collections.Generic;

#pragma warning disable CS1591
internal interface IIndexMap
{
	IndexedItem Get(uint key);

	uint GetIndex(IndexedItem item);

	List<uint> FindAll(IndexedItem item);

	List<uint> GetKeys();

	void Set(uint key, IndexedItem item);

	void Clear();

	void Optimize();

	void Compact();

	bool ContainsKey(uint key);

	int GetCountFor(uint key);

	bool Remove(uint key);

	int Count();

	void Reset();
}
#pragma warning restore CS1591
