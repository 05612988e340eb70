/*
 * Maps uint ids to index entries with lookup in both directions, insertion, removal, containment
 * and position queries, a count, and clear, reset and compact operations.
 */
using System.Collections.Generic;

internal interface IEntryTable
{
    IndexEntry Lookup(uint id);
    uint IdOf(IndexEntry entry);
    /// <summary>
    /// GetEntries takes an entry and GetAllEntries takes nothing, and both return lists of uint
    /// ids.
    /// </summary>
    List<uint> GetEntries(IndexEntry entry);
    List<uint> GetAllEntries();
    void Insert(uint id, IndexEntry entry);
    void Clear();
    void Reset();
    void Compact();
    bool Contains(uint id);
    int IndexOf(uint id);
    bool Remove(uint id);
    int Count();
    void Dispose();
}
