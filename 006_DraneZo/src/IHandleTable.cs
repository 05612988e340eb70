/*
 * Table that maps uint keys to usq items. It supports lookup by key, reverse lookup of one key or
 * all keys for an item, presence and index checks, counting, and reset, compact, flush and trim
 * operations.
 */
using System.Collections.Generic;

internal interface IHandleTable
{
	usq GetItem(uint key);

	uint GetKeyOf(usq item);

	List<uint> GetKeysOf(usq item);

	List<uint> GetAllKeys();

	void SetItem(uint key, usq item);

	void Reset();

	void Compact();

	void Flush();

	bool HasKey(uint key);

	int IndexOfKey(uint key);

	bool ContainsItem(uint key);

	int Count();

	void Trim();
}
