/*
 * Render session with running and dirty flags, clip toggling, a reset, and an int-keyed CacheEntry
 * dictionary.
 */
using System.Collections.Generic;

interface IRenderSession
{
    bool IsRunning();
    void SetClip(IRenderContext2 context, bool enabled);
    void Reset();
    Dictionary<int, CacheEntry> GetCache();
    bool IsDirty();
    void SetDirty(bool dirty);
}
