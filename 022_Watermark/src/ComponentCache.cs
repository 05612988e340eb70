/*
 * Holds the state of a cache of ComponentItem entries drawn from a ComponentSource: an item array,
 * a lookup by id, weak references by id, a count, a version and a lock object. Only the source is
 * set at construction.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ComponentCache
{
  private sealed partial class CacheSlot
  {
    public byte[] Data;

    public bool IsPacked;

    /// <summary>
    /// Each slot keeps a byte array and a packed flag; Initialize receives the offset and count
    /// that select the part of data to use.
    /// </summary>
    public CacheSlot(byte[] data, int offset, int count, bool packed)
    {
      Initialize(data, offset, count, packed);
    }
  }

  private ComponentItem[] items;

  private Dictionary<int, ComponentItem> itemsById;

  private volatile bool isLoaded;

  private ComponentSource source;

  private Dictionary<int, WeakReference> weakItems;

  private object pending;

  private int count;

  private object[] values;

  private int version;

  private readonly object syncRoot = new object();

  public ComponentCache(ComponentSource source)
  {
    this.source = source;
  }
}
