/*
 * Maps string keys to values of T with open addressing over three parallel arrays. A slot's state
 * sits in Buckets, and the key and value share its index in Keys and Values. SetEntry and GetId
 * compute the same mixed hash and the same probe sequence. SetEntry calls Remove with a size
 * argument before inserting when UsedSlots reaches GrowthThreshold. Contains caches the last key
 * found in LastKey and LastIndex. The overrides of the dynamic-member methods read and write these
 * fields by numeric key.
 */
#nullable disable

/// <summary>
/// A modifiable data structure for storing and accessing
/// dictionary key/value pairs.
/// </summary>
internal sealed partial class StringMap<T> :
  DynamicMemberBase,
  IObjectRegistry,
  IPropertyAccessor,
  IAccessor,
  IValueConverter<string, T>,
  IMapProvider
{
  /// <summary>
  /// A bucket value of 0 marks a slot never used and 1 a free slot that probing passes through; any
  /// other value is the stored key's mixed hash, which is never 0 or 1.
  /// </summary>
  public int[] Buckets;
  public string[] Keys;
  public T[] Values;
  public int Capacity;
  /// <summary>
  /// Count includes only live entries, while UsedSlots also counts slots marked 1; SetEntry
  /// compares UsedSlots with GrowthThreshold.
  /// </summary>
  public int Count;
  public int UsedSlots;
  public int GrowthThreshold;
  public string LastKey;
  /// <summary>
  /// -1 means no cached slot; the constructor sets it, and Contains trusts it only when the key
  /// equals LastKey.
  /// </summary>
  public int LastIndex;

  /// <summary> Initializes a new instance of the Dictionary.</summary>
  public StringMap() => StringMap<object>.ResetLastIndex<T>(this);

  protected static void ResetLastIndex<TItem>(StringMap<TItem> map) => map.LastIndex = -1;

  public static object ExtractValue<TValue>(IObjectRegistry registry) => registry == null ? null : registry.GetObject<TValue>();

  public object CreateMap<TKey, TValue>() => this.GetObject<T>();

  public void SetEntry(string key, T value)
  {
    // On a new map UsedSlots and GrowthThreshold are both 0, so the first SetEntry calls Remove(0
    // + 2), because 0 > 0 is false.
    if (this.UsedSlots >= this.GrowthThreshold)
    {
      // Example: Capacity 16 with Count 5 gives 16 > 10, so Remove(15) is called; with Count 9, 16
      // > 18 is false, so Remove(18) is called.
      if (this.Capacity > this.Count << 1)
        this.Remove(this.Capacity - 1);
      else
        this.Remove(this.Capacity + 2);
    }
    int[] buckets = this.Buckets;
    string[] keys = this.Keys;
    // The mask stands in for a modulo only when Capacity is a power of two; Capacity 0 gives mask
    // 0, so every key maps to slot 0.
    int mask = this.Capacity == 0 ? 0 : this.Capacity - 1;
    // These mixing steps are repeated exactly in GetId; if the two copies differ, lookups miss
    // keys that SetEntry stored.
    int hash = key.GetHashCode();
    hash = hash + 2127912214 + (hash << 12);
    hash = hash ^ -949894596 ^ hash >> 19;
    hash = hash + 374761393 + (hash << 5);
    hash = hash + -744332180 ^ hash << 9;
    hash = hash + -42973499 + (hash << 3);
    hash = hash ^ -1252372727 ^ hash >> 16;
    // (hash & -2) == 0 holds only for 0 and 1, which become 2 and -1 so that a real hash never
    // equals a marker value.
    if ((hash & -2) == 0)
      hash = hash == 0 ? 2 : -1;
    int slot = hash & mask;
    int step = 0;
    int freeSlot = -1;
    int index;
    if (buckets[slot] == 0)
    {
      index = slot;
    }
    else
    {
      int stored;
      while (true)
      {
        stored = buckets[slot];
        // Probing stops at the first slot marked 0 or at a slot with an equal hash and an equal
        // key; string == compares content. The loop ends only if such a slot exists.
        if (stored == 0 || stored == hash && this.Keys[slot] == key)
          break;
        // Only the first slot marked 1 is remembered, so a new key can reuse it instead of the
        // later empty slot.
        if (stored == 1 && freeSlot == -1)
          freeSlot = slot;
        // step grows 1, 2, 3…, so the offsets from the home slot are 1, 3, 6, 10; over a
        // power-of-two table this sequence reaches every slot.
        slot = (slot + ++step) & mask;
      }
      // If the key is absent and a slot marked 1 was passed, that slot is reused; otherwise slot
      // is the empty slot or the match.
      index = stored == 0 && freeSlot != -1 ? freeSlot : slot;
    }
    // Filling a slot marked 0 raises both counters. Reusing a slot marked 1 raises only Count,
    // because UsedSlots already counts it. An existing key keeps its key and hash and only has its
    // value replaced.
    switch (buckets[index])
    {
      case 0:
        keys[index] = key;
        this.Values[index] = value;
        buckets[index] = hash;
        ++this.Count;
        ++this.UsedSlots;
        break;
      case 1:
        keys[index] = key;
        this.Values[index] = value;
        buckets[index] = hash;
        ++this.Count;
        break;
      default:
        this.Values[index] = value;
        break;
    }
    this.LastIndex = index;
    this.LastKey = key;
  }

  /// <summary>
  /// Returns the slot holding key, or -1; with Capacity 0 it returns before touching the arrays.
  /// </summary>
  public int GetId(string key)
  {
    if (this.Capacity != 0)
    {
      int[] buckets = this.Buckets;
      string[] keys = this.Keys;
      int mask = this.Capacity - 1;
      int hash = key.GetHashCode();
      hash = hash + 2127912214 + (hash << 12);
      hash = hash ^ -949894596 ^ hash >> 19;
      hash = hash + 374761393 + (hash << 5);
      hash = hash + -744332180 ^ hash << 9;
      hash = hash + -42973499 + (hash << 3);
      hash = hash ^ -1252372727 ^ hash >> 16;
      if ((hash & -2) == 0)
        hash = hash == 0 ? 2 : -1;
      int slot = hash & mask;
      int step = 0;
      int stored;
      while (true)
      {
        stored = buckets[slot];
        if (stored == 0 || stored == hash && keys[slot] == key)
          break;
        // Unlike SetEntry, this loop passes over slots marked 1 without remembering them.
        slot = (slot + ++step) & mask;
      }
      // On exit stored is 0 or the key's hash, which is never 0 or 1, so -1 is returned only when
      // an empty slot ended the probe.
      return (stored & -2) == 0 ? -1 : slot;
    }
    return -1;
  }

  public bool Contains(string key)
  {
    int index = -1;
    // On a cache hit the method returns without hashing. A miss on the cache, or a key that is not
    // found, leaves the cache unchanged.
    if (key == this.LastKey)
    {
      index = this.LastIndex;
      if (index != -1)
        return true;
    }
    index = this.GetId(key);
    if (index == -1)
      return false;
    this.LastKey = key;
    this.LastIndex = index;
    return true;
  }

  /// <summary>
  /// Enumeration is handed to RecordEnumerator&lt;T&gt;, which wraps this map.
  /// </summary>
  public object GetEntries() => (object) new RecordEnumerator<T>(this);

  /// <summary>
  /// hashKey picks the numeric field to set; (int) truncates toward zero, so 3.9 stores 3. Unknown
  /// keys go to the base class.
  /// </summary>
  public override double GetDoubleWithFlag(string key, int hashKey, double value, bool forWrite)
  {
    switch (hashKey)
    {
      case 922671056:
        this.LastIndex = (int) value;
        return value;
      case 2022294396:
        this.GrowthThreshold = (int) value;
        return value;
      case 480756972:
        this.UsedSlots = (int) value;
        return value;
      case 1280549057:
        this.Count = (int) value;
        return value;
      case 1537812987:
        this.Capacity = (int) value;
        return value;
      default:
        return base.GetDoubleWithFlag(key, hashKey, value, forWrite);
    }
  }

  /// <summary>
  /// Covers the numeric fields plus LastKey and the three arrays. Array values are cast directly,
  /// so a wrong array type throws InvalidCastException.
  /// </summary>
  public override object SetObjectWithFlag(
    string key,
    int hashKey,
    object value,
    bool forWrite)
  {
    switch (hashKey)
    {
      case 922671056:
        this.LastIndex = StringOps.ToInt32(value);
        return value;
      case 1395555037:
        this.LastKey = StringOps.ToStringValue(value);
        return value;
      case 2022294396:
        this.GrowthThreshold = StringOps.ToInt32(value);
        return value;
      case 480756972:
        this.UsedSlots = StringOps.ToInt32(value);
        return value;
      case 1280549057:
        this.Count = StringOps.ToInt32(value);
        return value;
      case 1537812987:
        this.Capacity = StringOps.ToInt32(value);
        return value;
      case 1313416818:
        this.Values = (T[]) value;
        return value;
      case 2048392659:
        this.Keys = (string[]) value;
        return value;
      case 995006396:
        this.Buckets = (int[]) value;
        return value;
      default:
        return base.SetObjectWithFlag(key, hashKey, value, forWrite);
    }
  }

  /// <summary>
  /// Field keys return the field boxed. Five other keys return a TargetMethodBinding bound to this
  /// map, carrying a decoded name and the same hash key.
  /// </summary>
  public override object GetFlags(
    string key,
    int hashKey,
    bool forRead,
    bool forWrite,
    bool byRef)
  {
    switch (hashKey)
    {
      case 142301684:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1580433793), 142301684);
      case 480756972:
        return (object) this.UsedSlots;
      case 995006396:
        return (object) this.Buckets;
      case 922671056:
        return (object) this.LastIndex;
      case 1071652316:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579381710), 1071652316);
      case 1191633396:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1580225753), 1191633396);
      case 1280549057:
        return (object) this.Count;
      case 1313416818:
        return (object) this.Values;
      case 1395555037:
        return (object) this.LastKey;
      case 1537812987:
        return (object) this.Capacity;
      case 1639293562:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579488486), 1639293562);
      case 2022294396:
        return (object) this.GrowthThreshold;
      case 2048392659:
        return (object) this.Keys;
      case 5144726:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1580572031), 5144726);
      case 5741474:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1580438273), 5741474);
      default:
        return base.GetFlags(key, hashKey, forRead, forWrite, byRef);
    }
  }

  public override double GetNumberWithFlags(string key, int hashKey, bool forRead, bool forWrite)
  {
    switch (hashKey)
    {
      case 480756972:
        return (double) this.UsedSlots;
      case 922671056:
        return (double) this.LastIndex;
      case 1280549057:
        return (double) this.Count;
      case 1537812987:
        return (double) this.Capacity;
      case 2022294396:
        return (double) this.GrowthThreshold;
      default:
        return base.GetNumberWithFlags(key, hashKey, forRead, forWrite);
    }
  }

  /// <summary>
  /// Nine decoded names are added ahead of those the base class adds.
  /// </summary>
  public override void SetHandler(DynamicArray<string> handler)
  {
    handler.Add(StringDecoder2.GetString(1579381725));
    handler.Add(StringDecoder2.GetString(1579381743));
    handler.Add(StringDecoder2.GetString(1579381759));
    handler.Add(StringDecoder2.GetString(1579381646));
    handler.Add(StringDecoder2.GetString(1580717151));
    handler.Add(StringDecoder2.GetString(1579381662));
    handler.Add(StringDecoder2.GetString(1579381557));
    handler.Add(StringDecoder2.GetString(1579381679));
    handler.Add(StringDecoder2.GetString(1579381667));
    base.SetHandler(handler);
  }
}
