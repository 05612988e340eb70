/*
 * String-keyed hash table using open addressing. Parallel arrays hold slot states, keys and
 * values. A slot state of 0 marks an empty slot and 1 a deleted slot, and any other value is the
 * stored mixed hash. Add and IndexOf share one hash mix and one probe sequence, so entries stay
 * findable. LastKey and LastIndex cache the last hit for Contains. The other members get and set
 * fields through integer name hashes and delegate unknown hashes to MemberAccessor.
 */
using System.Runtime.CompilerServices;

internal sealed partial class StringKeyedTable<T0> : MemberAccessor, IRegistry, IMapper<string, T0>, tfw, ICollectionLike, IPropertyAccessor
{
    public int[] Slots;
    public string[] Keys;
    public T0[] Values;
    public int BucketCount;
    public int Count;
    /// <summary>
    /// Counts empty slots that have been used, including deleted ones; Add compares it with
    /// GrowLimit.
    /// </summary>
    public int FilledSlots;
    public int GrowLimit;
    /// <summary>
    /// Cache of the last key added or found, read by Contains; a LastIndex of -1 means nothing is
    /// cached.
    /// </summary>
    public string LastKey;
    public int LastIndex;

    public StringKeyedTable()
    {
      // Starts LastIndex at -1 so that Contains treats the cache as empty.
      StringKeyedTable<object>.ResetLastIndex<T0>(this);
    }

    protected static void ResetLastIndex<T_c>(StringKeyedTable<T_c> table)
    {
      table.LastIndex = -1;
    }

    public static object CreateCopy<T_c_c>(IRegistry value)
    {
      if (value == null)
      {
        return null;
      }
      // A null registry gives null; otherwise it resolves to the requested type.
      return value.Resolve<T_c_c>();
    }

    public object __n505514b42398a0efa02acdda<K_c, V_c>()
    {
      // The type arguments are ignored, and the table resolves as its own value type.
      return this.Resolve<T0>();
    }

    public void Add(string key, T0 value)
    {
      if (this.FilledSlots >= this.GrowLimit)
      {
        // Once the filled-slot limit is reached, RemoveAt gets BucketCount - 1 when there are more
        // than twice as many buckets as live entries, and BucketCount + 2 otherwise.
        if (this.BucketCount > this.Count << 1)
          this.RemoveAt(this.BucketCount - 1);
        else
          this.RemoveAt(this.BucketCount + 2);
      }
      int[] slots = this.Slots;
      string[] keys = this.Keys;
      // The mask acts as a modulo only when BucketCount is a power of two.
      int mask = this.BucketCount == 0 ? 0 : this.BucketCount - 1;
      int hash = key.GetHashCode();
      hash = hash + 2127912214 + (hash << 12);
      hash = hash ^ -949894596 ^ (hash >> 19);
      hash = hash + 374761393 + (hash << 5);
      hash = (hash + -744332180) ^ (hash << 9);
      hash = hash + -42973499 + (hash << 3);
      hash = hash ^ -1252372727 ^ (hash >> 16);
      // Remaps hashes 0 and 1 (0 becomes 2, 1 becomes -1) so a stored hash never matches the empty
      // or deleted marker.
      if ((hash & -2) == 0)
        hash = hash == 0 ? 2 : -1;
      int index = hash & mask;
      int probe = 0;
      int deleted = -1;
      int target;
      if (slots[index] == 0)
      {
        target = index;
      }
      else
      {
        int state;
        while (true)
        {
          state = slots[index];
          if (state == 0 || state == hash && keys[index] == key)
            break;
          if (state == 1 && deleted == -1)
            deleted = index;
          // Probing steps by 1, 2, 3 and so on, e.g. from index 5 it visits 6, 8, 11, each masked.
          index = (index + ++probe) & mask;
        }
        // A new key reuses the first deleted slot passed on the way, if any, rather than the empty
        // slot that ended the search.
        target = state == 0 && deleted != -1 ? deleted : index;
      }
      int current = slots[target];
      if (current == 0)
      {
        keys[target] = key;
        this.Values[target] = value;
        slots[target] = hash;
        // A fresh empty slot raises both Count and FilledSlots.
        this.Count++;
        this.FilledSlots++;
      }
      else if (current == 1)
      {
        keys[target] = key;
        this.Values[target] = value;
        slots[target] = hash;
        // Reusing a deleted slot raises only Count, since that slot was already counted as filled.
        this.Count++;
      }
      else
        this.Values[target] = value;
      // Records the slot for Contains, so a check right after Add needs no probe.
      this.LastIndex = target;
      this.LastKey = key;
    }

    public int IndexOf(string key)
    {
      if (this.BucketCount != 0)
      {
        int[] slots = this.Slots;
        string[] keys = this.Keys;
        int mask = this.BucketCount - 1;
        int hash = key.GetHashCode();
        hash = hash + 2127912214 + (hash << 12);
        hash = hash ^ -949894596 ^ (hash >> 19);
        hash = hash + 374761393 + (hash << 5);
        hash = (hash + -744332180) ^ (hash << 9);
        hash = hash + -42973499 + (hash << 3);
        hash = hash ^ -1252372727 ^ (hash >> 16);
        if ((hash & -2) == 0)
          hash = hash == 0 ? 2 : -1;
        int probe = 0;
        int index = hash & mask;
        int state;
        while (true)
        {
          state = slots[index];
          // Stops at the first empty slot or at a slot with the same hash and an equal key.
          if (state == 0 || state == hash && keys[index] == key)
            break;
          index = (index + ++probe) & mask;
        }
        // Ending on an empty slot means the key is absent.
        if ((state & -2) == 0)
          return -1;
        return index;
      }
      return -1;
    }

    public bool Contains(string key)
    {
      int num1 = -1;
      bool flag;
      // A match with the cached key answers at once; otherwise a probe runs, and a hit refreshes
      // the cache.
      if (this.LastKey == key)
      {
        num1 = this.LastIndex;
        flag = num1 != -1;
      }
      else
        flag = false;
      if (flag)
        return true;
      int num2 = this.IndexOf(key);
      if (num2 != -1)
      {
        this.LastKey = key;
        this.LastIndex = num2;
        return true;
      }
      return false;
    }

    public object GetValue()
    {
      return (object) new ScopeWrapper<T0>(this);
    }

    public override double SetNumberField(string name, int hash, double value, bool caseSensitive)
    {
      // Each case pairs a fixed hash of a field name with one field. The same hash means the same
      // field in every accessor here, e.g. 1280549057 is Count.
      switch (hash)
      {
        case 922671056:
          this.LastIndex = (int) value;
          return value;
        case 480756972:
          this.FilledSlots = (int) value;
          return value;
        case 2022294396:
          this.GrowLimit = (int) value;
          return value;
        case 1280549057:
          this.Count = (int) value;
          return value;
        case 1537812987:
          this.BucketCount = (int) value;
          return value;
        default:
          return base.SetNumberField(name, hash, value, caseSensitive);
      }
    }

    public override object __nccbf0bf152ed9c36c4ffae95(string name, int hash, object value, bool caseSensitive)
    {
      switch (hash)
      {
        case 922671056:
          this.LastIndex = ValueConverter2.cpzl(value);
          return value;
        case 480756972:
          this.FilledSlots = ValueConverter2.cpzl(value);
          return value;
        case 995006396:
          this.Slots = (int[]) value;
          return value;
        case 1280549057:
          this.Count = ValueConverter2.cpzl(value);
          return value;
        case 1395555037:
          this.LastKey = ValueConverter2.cpzx(value);
          return value;
        case 2022294396:
          this.GrowLimit = ValueConverter2.cpzl(value);
          return value;
        case 1537812987:
          this.BucketCount = ValueConverter2.cpzl(value);
          return value;
        case 1313416818:
          this.Values = (T0[]) value;
          return value;
        case 2048392659:
          this.Keys = (string[]) value;
          return value;
        default:
          return base.__nccbf0bf152ed9c36c4ffae95(name, hash, value, caseSensitive);
      }
    }

    public override object GetField(string name, int hash, bool retValue, bool createIfInvalid, bool throwOnError)
    {
      switch (hash)
      {
        case 1191633396:
          // These hashes return a PropertyAccessor bound to this table and a looked-up name; the
          // later cases return field values directly.
          return (object) new PropertyAccessor(this, StringTable5.Lookup(-845027246), 1191633396);
        case 1639293562:
          return (object) new PropertyAccessor(this, StringTable5.Lookup(-843808105), 1639293562);
        case 1071652316:
          return (object) new PropertyAccessor(this, StringTable5.Lookup(-843927658), 1071652316);
        case 5144726:
          return (object) new PropertyAccessor(this, StringTable5.Lookup(-844875814), 5144726);
        case 142301684:
          return (object) new PropertyAccessor(this, StringTable5.Lookup(-845014250), 142301684);
        case 5741474:
          return (object) new PropertyAccessor(this, StringTable5.Lookup(-845007707), 5741474);
        case 1395555037:
          return (object) this.LastKey;
        case 2022294396:
          return (object) this.GrowLimit;
        case 1280549057:
          return (object) this.Count;
        case 1537812987:
          return (object) this.BucketCount;
        case 1313416818:
          return (object) this.Values;
        case 2048392659:
          return (object) this.Keys;
        case 922671056:
          return (object) this.LastIndex;
        case 480756972:
          return (object) this.FilledSlots;
        case 995006396:
          return (object) this.Slots;
        default:
          return base.GetField(name, hash, retValue, createIfInvalid, throwOnError);
      }
    }

    public override double GetNumberField(string name, int hash, bool retValue, bool createIfInvalid)
    {
      switch (hash)
      {
        case 922671056:
          return (double) this.LastIndex;
        case 480756972:
          return (double) this.FilledSlots;
        case 2022294396:
          return (double) this.GrowLimit;
        case 1280549057:
          return (double) this.Count;
        case 1537812987:
          return (double) this.BucketCount;
        default:
          return base.GetNumberField(name, hash, retValue, createIfInvalid);
      }
    }

    public override void ListProperties(ElementList3<string> names)
    {
      // Adds nine looked-up names before the base class adds its own.
      names.Add(StringTable5.Lookup(-843927655));
      names.Add(StringTable5.Lookup(-843927625));
      names.Add(StringTable5.Lookup(-843929529));
      names.Add(StringTable5.Lookup(-843929514));
      names.Add(StringTable5.Lookup(-844729154));
      names.Add(StringTable5.Lookup(-843929498));
      names.Add(StringTable5.Lookup(-843927679));
      names.Add(StringTable5.Lookup(-843929481));
      names.Add(StringTable5.Lookup(-843929477));
      base.ListProperties(names);
    }
}
