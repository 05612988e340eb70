/// <summary>
/// Table of tac slots keyed by uint. It can get and set a slot, look up one index or every index
/// for a tac, and check membership, count and assignment. It also reports capacity and offers
/// Compact, Rebuild, Trim and Clear.
/// </summary>
internal interface ISlotTable
{
    tac GetSlot(uint p0);
    uint GetIndex(tac p0);
    System.Collections.Generic.List<uint> GetIndicesFor(tac p0);
    System.Collections.Generic.List<uint> GetAllIndices();
    void SetSlot(uint p0, tac p1);
    void Compact();
    void Rebuild();
    void Trim();
    bool Contains(uint p0);
    int CountOf(uint p0);
    bool IsAssigned(uint p0);
    int GetCapacity();
    void Clear();
}
