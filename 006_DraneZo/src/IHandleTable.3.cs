/*
 * Maps uint ids to object references in both directions; GetIdsOf returns a list because one
 * reference may sit under several ids, and Clear, Compact, Rebuild and Initialize manage the
 * table.
 */
using System.Collections.Generic;

interface IHandleTable {
    ObjectRef GetEntry(uint id);

    uint GetId(ObjectRef entry);

    List<uint> GetIdsOf(ObjectRef entry);

    List<uint> GetAllIds();

    void SetEntry(uint id, ObjectRef entry);

    void Clear();

    void Compact();

    void Rebuild();

    bool Contains(uint id);

    int GetSlot(uint id);

    bool Remove(uint id);

    int GetCount();

    void Initialize();
}
