/*
 * Holds two independent in-memory caches, both set up lazily on the first store. The first is a
 * fixed set of slots keyed by Offset and guarded by syncRoot; a new entry overwrites the slot with
 * the oldest CreatedUtc. The second maps integer keys to nested CachedBuffer objects through weak
 * references and is guarded by bufferLock. A small ring of strong references keeps recently used
 * buffers reachable. Slot count, slot byte size, the first prune threshold and the ring size all
 * come from RenderSettings getters.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

internal sealed partial class ResultCache
{
    public ResultCache(RenderSettings settings)
    {
        this.settings = settings;
    }

    private void EnsureInitialized()
    {
        // Double-checked setup: the unlocked test is the fast path, and the second test under the
        // lock stops two racing callers from both allocating. initialized is volatile and is set
        // last, so a thread that sees it true finds every field assigned.
        if (this.initialized)
        {
            return;
        }
        object obj = this.syncRoot;
        lock (obj)
        {
            if (this.initialized)
            {
                return;
            }
            // There is one slot per GetDpi unit. Each slot's Data array is allocated later, when
            // StoreEntry first uses that slot.
            this.entries = new global::CachedBuffer[this.settings.GetDpi()];
            int num = 0;
            while (num < this.settings.GetDpi())
            {
                this.entries[num] = new global::CachedBuffer();
                num++;
            }
            this.entryIndex = new Dictionary<int, global::CachedBuffer>();
            this.bufferReferences = new Dictionary<int, WeakReference>();
            this.bufferLock = new object();
            this.pruneThreshold = this.settings.GetPadding();
            this.strongReferences = new object[this.settings.GetSpacing()];
            this.initialized = true;
        }
    }

    public void StoreEntry(global::CachedBuffer entry)
    {
        this.EnsureInitialized();
        object obj = this.syncRoot;
        lock (obj)
        {
            global::CachedBuffer slot;
            // When an offset is already cached, only its timestamp is refreshed; the stored bytes
            // are not replaced.
            if (this.entryIndex.TryGetValue(entry.Offset, out slot) && slot != null)
            {
                slot.CreatedUtc = entry.CreatedUtc;
                return;
            }
            int num = 0;
            DateTime dateTime = this.entries[0].CreatedUtc;
            // A linear scan finds the oldest CreatedUtc; the strict < keeps the lowest index when
            // two are equal.
            for (int i = 1; i < this.settings.GetDpi(); i++)
            {
                if (this.entries[i].CreatedUtc < dateTime)
                {
                    num = i;
                    dateTime = this.entries[i].CreatedUtc;
                }
            }
            slot = this.entries[num];
            if (slot.Data == null)
            {
                slot.Data = new byte[this.settings.GetOpacity()];
            }
            else
            {
                // The evicted offset is set to null rather than removed, so stale keys build up
                // until the count check below purges them.
                this.entryIndex[slot.Offset] = null;
            }
            this.CopyEntry(entry, slot);
            this.entryIndex[slot.Offset] = slot;
            // For example, with 8 slots the purge starts once the index holds 17 keys.
            if (this.entryIndex.Count > this.settings.GetDpi() * 2)
            {
                this.RemoveEmptyEntries();
            }
        }
    }

    private void RemoveEmptyEntries()
    {
        Dictionary<int, global::CachedBuffer> dictionary = this.entryIndex;
        List<int> list = new List<int>();
        // Keys are collected first because removing from a Dictionary inside foreach would throw.
        foreach (KeyValuePair<int, global::CachedBuffer> keyValuePair in dictionary)
        {
            if (keyValuePair.Value == null)
            {
                list.Add(keyValuePair.Key);
            }
        }
        foreach (int key in list)
        {
            dictionary.Remove(key);
        }
    }

    public bool TryGetEntry(int offset, ref global::CachedBuffer entry)
    {
        bool result;
        // Reads before the first store fail without triggering setup.
        if (!this.initialized)
        {
            result = false;
        }
        else
        {
            object obj = this.syncRoot;
            lock (obj)
            {
                global::CachedBuffer found;
                if (this.entryIndex.TryGetValue(offset, out found) && found != null)
                {
                    // CopyEntry also stamps the found slot with the current time, so a hit
                    // protects it from eviction. The caller's entry must already hold a Data array
                    // of at least GetOpacity bytes.
                    this.CopyEntry(found, entry);
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
        }
        return result;
    }

    private void CopyEntry(global::CachedBuffer source, global::CachedBuffer target)
    {
        // The source's timestamp is updated first, so source and target leave with the same time.
        // Exactly GetOpacity bytes are copied, whatever Length says.
        source.CreatedUtc = DateTime.UtcNow;
        target.Offset = source.Offset;
        target.Length = source.Length;
        target.CreatedUtc = source.CreatedUtc;
        Buffer.BlockCopy(source.Data, 0, target.Data, 0, this.settings.GetOpacity());
    }

    private void KeepAlive(object item)
    {
        // Round-robin ring: an item already present stays where it is, otherwise it overwrites the
        // oldest position. With 4 positions, storing A, B, C, D, E makes E replace A, after which
        // A is held only by its weak reference.
        int num = 0;
        while (num < this.strongReferences.Length)
        {
            if (this.strongReferences[num] == item)
            {
                return;
            }
            num++;
        }
        this.strongReferences[this.nextStrongIndex] = item;
        int next = this.nextStrongIndex;
        this.nextStrongIndex = next + 1;
        if (this.nextStrongIndex == this.strongReferences.Length)
        {
            this.nextStrongIndex = 0;
        }
    }

    private void PruneDeadReferences()
    {
        // The map is rebuilt with live references only, and the next threshold becomes twice the
        // survivors with a floor of 10: 30 survivors give 60, and 3 give 10.
        if (this.bufferReferences.Count >= this.pruneThreshold)
        {
            Dictionary<int, WeakReference> dictionary = new Dictionary<int, WeakReference>();
            foreach (KeyValuePair<int, WeakReference> keyValuePair in this.bufferReferences)
            {
                if (keyValuePair.Value.IsAlive)
                {
                    dictionary.Add(keyValuePair.Key, keyValuePair.Value);
                }
            }
            this.bufferReferences = dictionary;
            this.pruneThreshold = Math.Max(dictionary.Count * 2, 10);
        }
    }

    public void StoreBuffer(int key, byte[] buffer, int offset, int count, bool isComplete)
    {
        this.EnsureInitialized();
        object obj = this.bufferLock;
        lock (obj)
        {
            WeakReference weakReference;
            ResultCache.CachedBuffer cached = null;
            if (this.bufferReferences.TryGetValue(key, out weakReference))
            {
                cached = weakReference.Target as ResultCache.CachedBuffer;
            }
            if (cached != null)
            {
                // An existing live buffer is refilled through SetContent only when the new count
                // is larger than its Data length.
                if (cached.Data.Length < count)
                {
                    cached.SetContent(buffer, offset, count, isComplete);
                }
            }
            else
            {
                // Dead references are pruned only on the insert path, where the map grows.
                this.PruneDeadReferences();
                cached = new ResultCache.CachedBuffer(buffer, offset, count, isComplete);
                this.bufferReferences[key] = new WeakReference(cached);
            }
            this.KeepAlive(cached);
        }
    }

    public bool TryReadBuffer(int key, byte[] buffer, int offset, int count, out int bytesRead)
    {
        bytesRead = 0;
        bool result;
        if (!this.initialized)
        {
            result = false;
        }
        else
        {
            object obj = this.bufferLock;
            lock (obj)
            {
                WeakReference weakReference;
                if (!this.bufferReferences.TryGetValue(key, out weakReference))
                {
                    result = false;
                }
                else
                {
                    ResultCache.CachedBuffer cached = weakReference.Target as ResultCache.CachedBuffer;
                    if (cached == null)
                    {
                        result = false;
                    }
                    else
                    {
                        int num = cached.Data.Length;
                        bytesRead = count;
                        // Asking for 100 bytes from a 60-byte buffer copies 60 bytes and returns
                        // true if the buffer is complete, and returns false if it is not.
                        if (num < count)
                        {
                            if (!cached.IsComplete)
                            {
                                result = false;
                                return result;
                            }
                            bytesRead = num;
                        }
                        Buffer.BlockCopy(cached.Data, 0, buffer, offset, bytesRead);
                        this.KeepAlive(cached);
                        result = true;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// syncRoot guards the slot array and entryIndex; bufferLock guards bufferReferences, the ring
    /// and the ring's index.
    /// </summary>
    private readonly object syncRoot = new object();
    private global::CachedBuffer[] entries;
    private Dictionary<int, global::CachedBuffer> entryIndex;
    private volatile bool initialized;
    private RenderSettings settings;
    private Dictionary<int, WeakReference> bufferReferences;
    private object bufferLock;
    private int pruneThreshold;
    private object[] strongReferences;
    private int nextStrongIndex;

    private sealed partial class CachedBuffer
    {
        public CachedBuffer() { }
        public CachedBuffer(byte[] buffer, int offset, int count, bool isComplete)
        {
            this.SetContent(buffer, offset, count, isComplete);
        }

        public byte[] Data;

        /// <summary>
        /// When true, TryReadBuffer accepts a read of fewer bytes than requested.
        /// </summary>
        public bool IsComplete;
    }
}
