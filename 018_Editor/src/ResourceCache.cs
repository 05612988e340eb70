using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Caches fixed-size buffers by offset and weakly referenced byte data by key
/// </summary>
internal sealed partial class ResourceCache
{
    /// <summary>
    /// Reusable buffer slots
    /// </summary>
    private TimestampedBuffer[] slots;

    /// <summary>
    /// Slots by the offset of their content; released slots map to null
    /// </summary>
    private Dictionary<int, TimestampedBuffer> slotsByOffset;

    /// <summary>
    /// Whether the cache storage was created
    /// </summary>
    private bool initialized;

    /// <summary>
    /// Cache settings
    /// </summary>
    private RenderSettings settings;

    /// <summary>
    /// Weakly referenced entries by key
    /// </summary>
    private Dictionary<int, WeakReference> entries;

    /// <summary>
    /// Lock of the weakly referenced entries
    /// </summary>
    private object entriesLock;

    /// <summary>
    /// Count of entries after which dead references are removed
    /// </summary>
    private int entriesLimit;

    /// <summary>
    /// Ring of recently used entries kept strongly referenced
    /// </summary>
    private object[] keepAlive;

    /// <summary>
    /// Next position in the ring of recently used entries
    /// </summary>
    private int keepAliveIndex;

    /// <summary>
    /// Lock of the buffer slots
    /// </summary>
    private readonly object syncRoot = new object();

    /// <summary>
    /// Initializes a new instance of the <see cref="ResourceCache"/> class.
    /// </summary>
    /// <param name="settings">Cache settings</param>
    public ResourceCache(RenderSettings settings)
    {
        this.settings = settings;
    }

    /// <summary>
    /// Creates the cache storage once
    /// </summary>
    private void EnsureInitialized()
    {
        // Checked again under the lock so two threads cannot both create the storage; the flag is
        // written last, after all fields are set.
        if (Volatile.Read(ref this.initialized))
        {
            return;
        }

        lock (this.syncRoot)
        {
            if (Volatile.Read(ref this.initialized))
            {
                return;
            }

            this.slots = new TimestampedBuffer[this.settings.Dpi()];
            for (int i = 0; i < this.settings.Dpi(); i++)
            {
                this.slots[i] = new TimestampedBuffer();
            }

            this.slotsByOffset = new Dictionary<int, TimestampedBuffer>();
            this.entries = new Dictionary<int, WeakReference>();
            this.entriesLock = new object();
            this.entriesLimit = this.settings.LineSpacing();
            this.keepAlive = new object[this.settings.Margin()];
            Volatile.Write(ref this.initialized, true);
        }
    }

    /// <summary>
    /// Stores a copy of the buffer in the least recently used slot
    /// </summary>
    /// <param name="buffer">Buffer to store</param>
    public void StoreEntry(TimestampedBuffer buffer)
    {
        this.EnsureInitialized();
        lock (this.syncRoot)
        {
            TimestampedBuffer slot;
            // A cached offset only has its timestamp refreshed; the content is not copied again.
            if (this.slotsByOffset.TryGetValue(buffer.offset, out slot) && slot != null)
            {
                slot.created = buffer.created;
                return;
            }

            // The slot with the oldest timestamp is reused, new slots first, as they keep
            // DateTime's default value.
            int oldest = 0;
            DateTime oldestTime = this.slots[0].created;
            for (int i = 1; i < this.settings.Dpi(); i++)
            {
                if (this.slots[i].created < oldestTime)
                {
                    oldest = i;
                    oldestTime = this.slots[i].created;
                }
            }

            slot = this.slots[oldest];
            if (slot.data == null)
            {
                slot.data = new byte[this.settings.MaxValue()];
            }
            else
            {
                // The evicted slot's old offset is mapped to null, not removed, so eviction does
                // not reshape the dictionary.
                this.slotsByOffset[slot.offset] = null;
            }

            this.CopyEntry(buffer, slot);
            this.slotsByOffset[slot.offset] = slot;
            // Null entries are purged once the map holds more than twice the slot count.
            if (this.slotsByOffset.Count > this.settings.Dpi() * 2)
            {
                this.RemoveReleasedSlots();
            }
        }
    }

    /// <summary>
    /// Removes the offsets of released slots
    /// </summary>
    private void RemoveReleasedSlots()
    {
        Dictionary<int, TimestampedBuffer> map = this.slotsByOffset;
        List<int> released = new List<int>();
        foreach (KeyValuePair<int, TimestampedBuffer> pair in map)
        {
            if (pair.Value == null)
            {
                released.Add(pair.Key);
            }
        }

        foreach (int key in released)
        {
            map.Remove(key);
        }
    }

    /// <summary>
    /// Copies the cached buffer of the offset into the specified buffer
    /// </summary>
    /// <param name="offset">Offset of the content</param>
    /// <param name="buffer">Buffer receiving the content</param>
    /// <returns><c>true</c> if the content was cached</returns>
    public bool TryGetEntry(int offset, ref TimestampedBuffer buffer)
    {
        if (!Volatile.Read(ref this.initialized))
        {
            return false;
        }

        lock (this.syncRoot)
        {
            TimestampedBuffer slot;
            if (this.slotsByOffset.TryGetValue(offset, out slot) && slot != null)
            {
                this.CopyEntry(slot, buffer);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Copies one buffer into another and marks the source as used now
    /// </summary>
    /// <param name="source">Source buffer</param>
    /// <param name="target">Target buffer</param>
    private void CopyEntry(TimestampedBuffer source, TimestampedBuffer target)
    {
        // Copying also stamps the source with the current time, so a read refreshes the slot's
        // age.
        source.created = DateTime.UtcNow;
        target.offset = source.offset;
        target.length = source.length;
        target.created = source.created;
        // Copies a full MaxValue bytes whatever the length, so both buffers must hold at least
        // that many.
        Buffer.BlockCopy(source.data, 0, target.data, 0, this.settings.MaxValue());
    }

    /// <summary>
    /// Keeps the entry strongly referenced for a while
    /// </summary>
    /// <param name="entry">Entry</param>
    private void KeepAlive(object entry)
    {
        // An entry already in the ring keeps its place and is not added twice.
        for (int i = 0; i < this.keepAlive.Length; i++)
        {
            if (this.keepAlive[i] == entry)
            {
                return;
            }
        }

        // The ring overwrites its oldest position and wraps to zero at the end.
        this.keepAlive[this.keepAliveIndex] = entry;
        this.keepAliveIndex++;
        if (this.keepAliveIndex == this.keepAlive.Length)
        {
            this.keepAliveIndex = 0;
        }
    }

    /// <summary>
    /// Removes dead references once the limit is reached
    /// </summary>
    private void PruneEntries()
    {
        if (this.entries.Count >= this.entriesLimit)
        {
            Dictionary<int, WeakReference> alive = new Dictionary<int, WeakReference>();
            foreach (KeyValuePair<int, WeakReference> pair in this.entries)
            {
                if (pair.Value.IsAlive)
                {
                    alive.Add(pair.Key, pair.Value);
                }
            }

            this.entries = alive;
            // The next prune waits until the map holds twice the live entries, at least 10; 7 live
            // entries give a limit of 14.
            this.entriesLimit = Math.Max(alive.Count * 2, 10);
        }
    }

    /// <summary>
    /// Caches the bytes under the key
    /// </summary>
    /// <param name="key">Key</param>
    /// <param name="buffer">Source bytes</param>
    /// <param name="offset">Offset in the source</param>
    /// <param name="count">Count of bytes</param>
    /// <param name="isComplete">Whether the bytes are the whole content</param>
    public void CacheBytes(int key, byte[] buffer, int offset, int count, bool isComplete)
    {
        this.EnsureInitialized();
        lock (this.entriesLock)
        {
            CacheEntry entry = null;
            WeakReference reference;
            if (this.entries.TryGetValue(key, out reference))
            {
                entry = reference.Target as CacheEntry;
            }

            if (entry != null)
            {
                // Existing data is replaced only by a longer run of bytes, so shorter writes never
                // shrink it.
                if (entry.data.Length < count)
                {
                    entry.SetData(buffer, offset, count, isComplete);
                }
            }
            else
            {
                // Pruning runs only before adding a new key, under the same lock as the map.
                this.PruneEntries();
                entry = new CacheEntry(buffer, offset, count, isComplete);
                this.entries[key] = new WeakReference(entry);
            }

            this.KeepAlive(entry);
        }
    }

    /// <summary>
    /// Reads the cached bytes of the key
    /// </summary>
    /// <param name="key">Key</param>
    /// <param name="buffer">Target bytes</param>
    /// <param name="offset">Offset in the target</param>
    /// <param name="count">Count of requested bytes</param>
    /// <param name="read">Count of copied bytes</param>
    /// <returns><c>true</c> if the bytes were cached</returns>
    public bool TryReadBytes(int key, byte[] buffer, int offset, int count, out int read)
    {
        read = 0;
        if (!Volatile.Read(ref this.initialized))
        {
            return false;
        }

        lock (this.entriesLock)
        {
            WeakReference reference;
            if (!this.entries.TryGetValue(key, out reference))
            {
                return false;
            }

            CacheEntry entry = reference.Target as CacheEntry;
            if (entry == null)
            {
                return false;
            }

            int available = entry.data.Length;
            read = count;
            if (available < count)
            {
                // A short entry answers the request only when it holds the whole content; then all
                // of it is copied.
                if (!entry.isComplete)
                {
                    return false;
                }

                read = available;
            }

            Buffer.BlockCopy(entry.data, 0, buffer, offset, read);
            this.KeepAlive(entry);
            return true;
        }
    }

    /// <summary>
    /// Cached bytes
    /// </summary>
    private sealed partial class CacheEntry
    {
        public byte[] data;

        public bool isComplete;

        public CacheEntry()
        {
        }

        public CacheEntry(byte[] buffer, int offset, int count, bool isComplete)
        {
            this.SetData(buffer, offset, count, isComplete);
        }
    }
}
