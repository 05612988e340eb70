/// <summary>
/// Id map that links uint keys to int indexes, supports reverse lookup, and has Add overloads for
/// int, uint, char and long values.
/// </summary>
internal interface IIndexMap : IIdMap
{
    int GetIndexOf(uint p0);
    uint GetKeyAt(int p0);
    System.Collections.Generic.List<uint> GetKeys(int p0);
    void Add(uint p0, int p1);
    void Add(uint p0, uint p1);
    void Add(uint p0, char p1);
    void Add(uint p0, long p1);
}
