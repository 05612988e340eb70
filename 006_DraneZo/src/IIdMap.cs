/*
 * Contract mapping uint ids to gcm items: GetId returns one id for an item and GetIds a list,
 * beside binding, lookup by id, index and count, and reset, clear, compact and shrink operations.
 */
using System.Collections.Generic;

internal interface IIdMap
{
    gcm GetItem(uint id);
    uint GetId(gcm item);
    List<uint> GetIds(gcm item);
    List<uint> GetAllIds();
    void Bind(uint id, gcm item);
    void Reset();
    void Compact();
    void Clear();
    bool Contains(uint id);
    int GetIndex(uint id);
    bool IsAssigned(uint id);
    int GetCount();
    void Shrink();
}
