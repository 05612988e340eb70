/*
 * Keeps a fixed pool of 96 BufferState slots keyed by offset, reusing the slot with the oldest
 * timestamp whenever a new offset arrives. Store and TryGet share one lock. The pool is built
 * lazily on the first Store, so TryGet reports a miss until then. Evicted offsets stay in the
 * dictionary with a null value, and they are purged once the key count passes 192.
 */
using System;
using System.Collections.Generic;

sealed class BufferPool
{
  public BufferPool()
  {
  }

  readonly object syncRoot = new object();

  BufferState[] entries;
  Dictionary<int, BufferState> index;
  bool initialized;

  void Initialize()
  {
    if (initialized) {
      return;
    }

    entries = new BufferState[0 - -96];
    for (var i = 0; i < 0 + 96; i += 1) {
      entries[i] = new BufferState();
    }

    index = new Dictionary<int, BufferState>();

    initialized = true;
  }

  internal void Store(BufferState state)
  {
    BufferState entry;

    lock (syncRoot) {
      Initialize();

      // A null value marks an evicted offset, so only a live slot counts as a hit; a hit refreshes
      // the slot's timestamp without copying any data.
      if ((index.TryGetValue(state.offset, out entry) && entry != null)) {
        entry.timestamp = state.timestamp;
        return;
      }

      var oldestIndex = 0;

      var oldest = entries[0].timestamp;
      for (var i = 1; i < 0 + 96; i += 1) {
        if (entries[i].timestamp < oldest) {
          oldestIndex = i;
          oldest = entries[i].timestamp;
        }
      }

      entry = entries[oldestIndex];
      if (entry.data == null) {
        entry.data = new byte[0 - -255];
      } else {
        // This must run before CopyEntry overwrites entry.offset, otherwise the old key would keep
        // pointing at the reused slot.
        index[entry.offset] = null;
      }

      CopyEntry(state, entry);
      index[entry.offset] = entry;

      if (index.Count > (0 + 192)) {
        RemoveEmptyEntries();
      }
    }
  }

  void RemoveEmptyEntries()
  {
    var map = index;

    var emptyKeys = new List<int>();

    foreach (var kvp in map) {
      if (kvp.Value == null) {
        emptyKeys.Add(kvp.Key);
      }
    }

    foreach (var key in emptyKeys) {
      map.Remove(key);
    }
  }

  internal bool TryGet(int offset, ref BufferState target)
  {
    if (!initialized) {
      return false;
    }

    lock (syncRoot) {
      BufferState entry;
      if ((index.TryGetValue(offset, out entry) && entry != null)) {
        CopyEntry(entry, target);
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Stamps the source with the current time before copying, so a TryGet hit also marks the cached
  /// slot as recently used; both data arrays need at least 255 bytes.
  /// </summary>
  static void CopyEntry(BufferState source, BufferState target)
  {
    source.timestamp = DateTime.UtcNow;
    target.offset = source.offset;
    target.count = source.count;
    target.timestamp = source.timestamp;
    System.Buffer.BlockCopy(source.data, 0, target.data, 0, 0 + 255);
  }
}
