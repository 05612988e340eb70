/*
 * Maps uint ids to kqn items and back. GetIds returns a list of ids for one item, and the table
 * also supports locking, reset, removal, lookup by index and counting.
 */
using System.Collections.Generic;

internal interface IObjectIdTable
{
    kqn Get(uint id);

    uint GetId(kqn item);

    List<uint> GetIds(kqn item);

    List<uint> GetAllIds();

    void Register(uint id, kqn item);

    void Lock();

    void Unlock();

    void Reset();

    bool Contains(uint id);

    int GetIndex(uint id);

    bool Remove(uint id);

    int GetCount();

    void Clear();
}
