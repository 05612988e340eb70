/*
 * Keeps two caches guarded by separate locks. One is a fixed pool of CacheBlock slots keyed by
 * block start, where the slot with the oldest timestamp is recycled; the other is a table of
 * weakly held CachedBuffer objects keyed by integer. Pool size, block byte length, the first prune
 * threshold and the size of a small ring of strong references all come from the DisplayStyle on
 * the first Store or Put, not in the constructor. TryGet and TryGetBytes return false until one of
 * those writers has run. Every copy into or out of the pool refreshes the source block's
 * timestamp, which is what the eviction scan compares.
 */
using System;
using System.Collections.Generic;

internal sealed partial class BufferCache
{
    private readonly object syncRoot = new object();
    private CacheBlock[] blocks;
    /// <summary>
    /// Maps a block start to its pool slot. When a slot is reused, its old key stays in the map
    /// with a null value, and lookups treat null as a miss.
    /// </summary>
    private Dictionary<int, CacheBlock> blockIndex;
    /// <summary>
    /// Volatile so that the unlocked reads in EnsureInitialized, TryGet and TryGetBytes see every
    /// field written before the flag was set to true.
    /// </summary>
    private volatile bool initialized;
    private DisplayStyle style;
    private Dictionary<int, WeakReference> buffers;
    /// <summary>
    /// Separate from syncRoot, so buffer operations never wait on block operations or the other way
    /// round.
    /// </summary>
    private object bufferLock;
    private int pruneThreshold;
    /// <summary>
    /// Ring of strong references to recently used buffers. While a buffer sits here, its weak
    /// reference in buffers cannot be collected.
    /// </summary>
    private object[] recent;
    private int recentIndex;

    public BufferCache(DisplayStyle displayStyle)
    {
        this.style = displayStyle;
    }

    /// <summary>
    /// Double-checked locking: the flag is set last, so a thread that sees it true also sees the
    /// allocated arrays and dictionaries. Sizes are read from the style once, and later style
    /// changes never resize anything.
    /// </summary>
    private void EnsureInitialized()
    {
        if (!this.initialized)
        {
            lock (this.syncRoot)
            {
                if (!this.initialized)
                {
                    this.blocks = new CacheBlock[this.style.GetDpi()];
                    for (int i = 0; i < this.style.GetDpi(); i++)
                    {
                        this.blocks[i] = new CacheBlock();
                    }
                    this.blockIndex = new Dictionary<int, CacheBlock>();
                    this.buffers = new Dictionary<int, WeakReference>();
                    this.bufferLock = new object();
                    this.pruneThreshold = this.style.GetSpacing();
                    this.recent = new object[this.style.GetMargin()];
                    this.initialized = true;
                }
            }
        }
    }

    public void Store(CacheBlock block)
    {
        this.EnsureInitialized();
        lock (this.syncRoot)
        {
            CacheBlock target;
            // A slot that already holds this start keeps its bytes and only takes the incoming
            // block's timestamp.
            if (this.blockIndex.TryGetValue(block.start, out target) && (target != null))
            {
                target.createdUtc = block.createdUtc;
            }
            else
            {
                // Picks the slot with the earliest createdUtc. The strict comparison keeps the
                // lowest index on ties, so timestamps 5, 2, 2 give index 1.
                int index = 0;
                DateTime dateTime = this.blocks[0].createdUtc;
                for (int i = 1; i < this.style.GetDpi(); i++)
                {
                    if (this.blocks[i].createdUtc < dateTime)
                    {
                        index = i;
                        dateTime = this.blocks[i].createdUtc;
                    }
                }
                target = this.blocks[index];
                // A slot with no data array has never held a block, so it gets a buffer of
                // GetAlpha bytes. A used slot instead has its previous key set to null, so lookups
                // on that key now miss.
                if (target.data == null)
                {
                    target.data = new byte[this.style.GetAlpha()];
                }
                else
                {
                    this.blockIndex[target.start] = null;
                }
                // CopyBlock stamps the incoming block with the current time before copying, so the
                // refilled slot becomes the newest. The incoming data must hold at least GetAlpha
                // bytes.
                this.CopyBlock(block, target);
                this.blockIndex[target.start] = target;
                // Null entries build up in the index, so it is purged once it holds more than
                // twice the pool size, for example above 8 entries for a pool of 4.
                if (this.blockIndex.Count > (this.style.GetDpi() * 2))
                {
                    this.RemoveEmptyEntries();
                }
            }
        }
    }

    /// <summary>
    /// Collects the null-valued keys first and removes them afterwards, because a Dictionary cannot
    /// be changed while it is being enumerated.
    /// </summary>
    private void RemoveEmptyEntries()
    {
        Dictionary<int, CacheBlock> dictionary = this.blockIndex;
        List<int> list = new List<int>();
        using (Dictionary<int, CacheBlock>.Enumerator enumerator = dictionary.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, CacheBlock> current = enumerator.Current;
                if (current.Value == null)
                {
                    list.Add(current.Key);
                }
            }
        }
        foreach (int num in list)
        {
            dictionary.Remove(num);
        }
    }

    /// <summary>
    /// Copies a cached block into the caller's existing object; the reference itself is never
    /// replaced, and target.data needs at least GetAlpha bytes. A hit refreshes the cached slot's
    /// timestamp, which moves it to the back of the eviction order.
    /// </summary>
    public bool TryGet(int start, ref CacheBlock target)
    {
        bool result;
        if (!this.initialized)
        {
            result = false;
        }
        else
        {
            lock (this.syncRoot)
            {
                CacheBlock found;
                if (this.blockIndex.TryGetValue(start, out found) && (found != null))
                {
                    this.CopyBlock(found, target);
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

    /// <summary>
    /// Stamps source, not target, with the current time and then copies that stamp across. The byte
    /// count is always GetAlpha, never the block's length field.
    /// </summary>
    private void CopyBlock(CacheBlock source, CacheBlock target)
    {
        source.createdUtc = DateTime.UtcNow;
        target.start = source.start;
        target.length = source.length;
        target.createdUtc = source.createdUtc;
        Buffer.BlockCopy(source.data, 0, target.data, 0, this.style.GetAlpha());
    }

    /// <summary>
    /// Adds the item to the ring unless it is already there (compared by reference), overwriting
    /// the oldest slot. With 3 slots the write position goes 0, 1, 2 and then wraps to 0.
    /// </summary>
    private void Touch(object item)
    {
        for (int i = 0; i < this.recent.Length; i++)
        {
            if (this.recent[i] == item)
            {
                return;
            }
        }
        this.recent[this.recentIndex] = item;
        this.recentIndex++;
        if (this.recentIndex == this.recent.Length)
        {
            this.recentIndex = 0;
        }
    }

    /// <summary>
    /// Runs only once the table has reached pruneThreshold. It rebuilds the table with the live
    /// entries and sets the next threshold to twice that count, at least 10. For example, 30
    /// entries with 7 alive leave 7 entries and a threshold of 14; with 2 alive the threshold is
    /// 10.
    /// </summary>
    private void PruneDeadReferences()
    {
        if (this.buffers.Count >= this.pruneThreshold)
        {
            Dictionary<int, WeakReference> dictionary = new Dictionary<int, WeakReference>();
            foreach (KeyValuePair<int, WeakReference> keyValuePair in this.buffers)
            {
                if (keyValuePair.Value.IsAlive)
                {
                    dictionary.Add(keyValuePair.Key, keyValuePair.Value);
                }
            }
            this.buffers = dictionary;
            this.pruneThreshold = Math.Max(dictionary.Count * 2, 10);
        }
    }

    /// <summary>
    /// A live buffer for the key is refilled only when it is shorter than count, and otherwise left
    /// as is. A missing or collected buffer is replaced, after pruning. Either way the buffer
    /// enters the ring so that it stays reachable.
    /// </summary>
    public void Put(int key, byte[] source, int offset, int count, bool complete)
    {
        this.EnsureInitialized();
        lock (this.bufferLock)
        {
            WeakReference weakReference;
            BufferCache.CachedBuffer buffer = null;
            if (this.buffers.TryGetValue(key, out weakReference))
            {
                buffer = weakReference.Target as BufferCache.CachedBuffer;
            }
            if (buffer != null)
            {
                if (buffer.data.Length < count)
                {
                    buffer.Fill(source, offset, count, complete);
                }
            }
            else
            {
                this.PruneDeadReferences();
                buffer = new BufferCache.CachedBuffer(source, offset, count, complete);
                this.buffers[key] = new WeakReference(buffer);
            }
            this.Touch(buffer);
        }
    }

    /// <summary>
    /// Copies count bytes when the buffer holds at least that many. A shorter buffer yields its
    /// whole length only when it is marked complete; otherwise the call returns false. For example,
    /// 100 stored bytes and a count of 150 copy 100 bytes if the buffer is complete.
    /// </summary>
    public bool TryGetBytes(int key, byte[] target, int offset, int count, out int copied)
    {
        copied = 0;
        bool result;
        if (!this.initialized)
        {
            result = false;
        }
        else
        {
            lock (this.bufferLock)
            {
                WeakReference weakReference;
                if (this.buffers.TryGetValue(key, out weakReference))
                {
                    BufferCache.CachedBuffer buffer = weakReference.Target as BufferCache.CachedBuffer;
                    if (buffer != null)
                    {
                        int num = buffer.data.Length;
                        copied = count;
                        if (num < count)
                        {
                            if (!buffer.complete)
                            {
                                return false;
                            }
                            copied = num;
                        }
                        Buffer.BlockCopy(buffer.data, 0, target, offset, copied);
                        this.Touch(buffer);
                        return true;
                    }
                }
                result = false;
            }
        }
        return result;
    }

    private sealed partial class CachedBuffer
    {
        /// <summary>
        /// complete decides whether TryGetBytes may hand back fewer bytes than were requested.
        /// </summary>
        public byte[] data;
        public bool complete;

        public CachedBuffer()
        {
        }

        public CachedBuffer(byte[] source, int offset, int count, bool isComplete)
        {
            this.Fill(source, offset, count, isComplete);
        }
    }
}
