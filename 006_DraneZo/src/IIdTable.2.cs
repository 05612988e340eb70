using System.Collections.Generic;

/// <summary>
/// Maps uint ids to IdEntry values in both directions, with listing, removal, compaction, lock and
/// unlock. GetIds returns a list of ids for a single entry.
/// </summary>
internal interface IIdTable
{
	IdEntry GetEntry(uint A_0);

	uint GetId(IdEntry A_0);

	List<uint> GetIds(IdEntry A_0);

	List<uint> GetAllIds();

	void SetEntry(uint A_0, IdEntry A_1);

	void Compact();

	void Lock();

	void Unlock();

	bool Contains(uint A_0);

	int IndexOf(uint A_0);

	bool Remove(uint A_0);

	int GetCount();

	void Clear();
}
