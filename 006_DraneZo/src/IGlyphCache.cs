/// <summary>
/// Cache contract mapping uint keys to szn values, with reverse lookup to one key or to a list of
/// keys. It also has lock and unlock calls, per-key usage and lock checks, a count, and Compact.
/// </summary>
internal interface IGlyphCache
{
    szn Get(uint p0);
    uint GetKey(szn p0);
    System.Collections.Generic.List<uint> GetKeys(szn p0);
    System.Collections.Generic.List<uint> GetAllKeys();
    void Add(uint p0, szn p1);
    void Clear();
    void Lock();
    void Unlock();
    bool Contains(uint p0);
    int GetUsage(uint p0);
    bool IsLocked(uint p0);
    int GetCount();
    void Compact();
}
