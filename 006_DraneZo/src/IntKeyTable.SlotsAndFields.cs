/*
 * Implements an open-addressing hash table from int keys to values. Each slot's state is packed
 * two bits per slot into flags, 16 slots per int: the value-2 bit marks empty, the value-1 bit
 * marks deleted, and 0 marks live. Keys and values are parallel arrays indexed by slot. Put,
 * FindSlot, ContainsKey and Remove share one probe order, and ContainsKey and Remove also share a
 * one-entry cache held in lastKey and lastIndex. The field overrides dispatch on a name hash and
 * pass unknown hashes to the base class.
 */
using System.Runtime.CompilerServices;
using System.Security.Permissions;

internal sealed partial class IntKeyTable<TValue> : MemberAccessor, ICollectionAdapter, IMapper<int, TValue>, tfw, ICollectionLike, IPropertyAccessor
{
    public int[] flags;
    public int[] keys;
    public TValue[] values;
    public int capacity;
    /// <summary>
    /// Number of live entries; Put raises it and Remove lowers it.
    /// </summary>
    public int count;
    /// <summary>
    /// Slots that are no longer empty, whether live or deleted. Only filling an empty slot raises
    /// it, and Put compares it with threshold to decide when to rehash.
    /// </summary>
    public int occupied;
    public int threshold;
    /// <summary>
    /// lastKey and lastIndex form a one-entry lookup cache, and lastIndex -1 means nothing is
    /// cached.
    /// </summary>
    public int lastKey;
    public int lastIndex;

    public IntKeyTable()
    {
        ClearCachedIndex(this);
    }
    /// <summary>
    /// The constructor calls this so that a new table does not treat key 0 as cached at slot 0.
    /// </summary>
    protected static void ClearCachedIndex<TItem>(IntKeyTable<TItem> temp)
    {
        temp.lastIndex = -1;
    }

    public static object ToObject<T>(ICollectionAdapter o)
    {
        if (o == null)
            return null;
        return o.AsTyped<T>();
    }

    /// <summary>
    /// The type arguments are unused; the result is AsTyped&lt;TValue&gt;().
    /// </summary>
    public object AsMap<TKey, TMapped>()
    {
        return AsTyped<TValue>();
    }
    public void Put(int key, TValue value)
    {
        if (occupied >= threshold)
        {
            // if the number of unused entries is at least the number of available entries,
            // then rehash in the same capacity, otherwise increase capacity
            if (capacity > count << 1)
            {
                Rehash(capacity - 1);
            }
            else
            {
                Rehash(capacity + 1);
            }
        }

        int[] tempBuckets = flags;
        int[] tempEntries = keys;

        //Find an index to store the given key
        int mask = capacity - 1;
        int index = key & mask;
        int slot;

        // Slot i's state sits in flags[i >> 4] at bit 2 * (i & 15); for slot 37 that is word 2,
        // bits 10 and 11. An empty home slot is used directly.
        if (((tempBuckets[index >> 4] >> ((index & 15) << 1)) & 2) != 0)
        {
            slot = index;
        }
        else
        {
            // For capacity 2 or more the step is odd, so with a power-of-two capacity the probe
            // can reach every slot.
            int step = (((key >> 3) ^ (key << 3)) | 1) & mask;
            int firstDeleted = -1;
            int state;
            // Probing stops at the key or at the first empty slot, and it records the first
            // deleted slot passed along the way.
            while (tempEntries[index] != key)
            {
                state = (tempBuckets[index >> 4] >> ((index & 15) << 1)) & 0x3;
                if ((state & 2) != 0)
                    break;
                if (firstDeleted == -1 && (state & 1) != 0)
                    firstDeleted = index;
                index = (index + step) & mask;
            }

            // If the key is absent, a deleted slot seen earlier is reused instead of the empty
            // slot.
            if (firstDeleted != -1 && ((tempBuckets[index >> 4] >> ((index & 15) << 1)) & 2) != 0)
                slot = firstDeleted;
            else
                slot = index;
        }

        int flag = (tempBuckets[slot >> 4] >> ((slot & 15) << 1)) & 0x3;
        // Filling an empty slot raises count and occupied. Reusing a deleted slot raises only
        // count, because that slot was already counted as occupied. A live slot holding the key
        // just gets the new value.
        if ((flag & 2) != 0)
        {
            tempEntries[slot] = key;
            values[slot] = value;
            tempBuckets[slot >> 4] &= ~(0x3 << ((slot & 15) << 1));
            count++;
            occupied++;
        }
        else if ((flag & 0x1) != 0)
        {
            tempEntries[slot] = key;
            values[slot] = value;
            tempBuckets[slot >> 4] &= ~(0x3 << ((slot & 15) << 1));
            count++;
        }
        else
        {
            values[slot] = value;
        }
    }

    public int FindSlot(int key)
    {
        if (capacity != 0)
        {
            int[] tempBuckets = flags;
            int[] tempEntries = keys;
            int mask = capacity - 1;
            int index = key & mask;
            int step = (((key >> 3) ^ (key << 3)) | 1) & mask;
            int start = index;

            do
            {
                // A matching key in an empty slot is skipped, while a match in a deleted slot
                // returns -1. A miss walks the probe cycle until it comes back to start.
                if (tempEntries[index] == key)
                {
                    int state = (tempBuckets[index >> 4] >> ((index & 15) << 1)) & 0x3;
                    if ((state & 2) == 0)
                        return (state & 1) != 0 ? -1 : index;
                }
                index = (index + step) & mask;
            }
            while (index != start);
        }
        return -1;
    }
    public bool ContainsKey(int key)
    {
        int i = -1;

        // A cache hit answers without probing; otherwise a successful FindSlot refreshes the
        // cache.
        if (!((lastKey == key) && ((i = lastIndex) != -1)) && (i = FindSlot(key)) != -1)
        {
            lastKey = key;
            lastIndex = i;
        }
        return i != -1;
    }

    public bool Remove(int key)
    {
        int i = -1;

        if (!((lastKey == key) && ((i = lastIndex) != -1)) && ((i = FindSlot(key)) == -1))
            return false;

        // Dropping the cache for this key stops ContainsKey from reporting the removed entry.
        if (lastKey == key)
            lastIndex = -1;

        // Only a live slot is marked deleted. The key stays in keys, which is why FindSlot and Put
        // check the deleted bit when a key matches. The value is reset to default so the slot no
        // longer holds it.
        if (((flags[i >> 4] >> ((i & 15) << 1)) & 3) == 0)
        {
            flags[i >> 4] |= 1 << ((i & 15) << 1);
            count--;
            values[i] = default(TValue);
        }
        return true;
    }

    public object GetValue()
    {
        return new icu<TValue>(this);
    }

    public override double SetNumberField(string name, int hash, double defaultValue, bool ignoreCase)
    {
        // Each case maps a name hash to one numeric field, and the double is truncated by the cast
        // to int.
        switch (hash)
        {
            case 922671056:
                lastIndex = (int)defaultValue;
                return defaultValue;
            case 480756972:
                occupied = (int)defaultValue;
                return defaultValue;
            case 1280549057:
                count = (int)defaultValue;
                return defaultValue;
            case 1395555037:
                lastKey = (int)defaultValue;
                return defaultValue;
            case 2022294396:
                threshold = (int)defaultValue;
                return defaultValue;
            case 1537812987:
                capacity = (int)defaultValue;
                return defaultValue;
        }
        return base.SetNumberField(name, hash, defaultValue, ignoreCase);
    }

    public override object SetField(string name, int hash, object defaultValue, bool ignoreCase)
    {
        switch (hash)
        {
            case 42740551:
                flags = (int[])defaultValue;
                return defaultValue;
            case 480756972:
                occupied = ValueConverter2.cpzl(defaultValue);
                return defaultValue;
            case 922671056:
                lastIndex = ValueConverter2.cpzl(defaultValue);
                return defaultValue;
            case 1280549057:
                count = ValueConverter2.cpzl(defaultValue);
                return defaultValue;
            case 1395555037:
                lastKey = ValueConverter2.cpzl(defaultValue);
                return defaultValue;
            case 2022294396:
                threshold = ValueConverter2.cpzl(defaultValue);
                return defaultValue;
            case 1537812987:
                capacity = ValueConverter2.cpzl(defaultValue);
                return defaultValue;
            case 1313416818:
                values = (TValue[])defaultValue;
                return defaultValue;
            case 2048392659:
                keys = (int[])defaultValue;
                return defaultValue;
        }
        return base.SetField(name, hash, defaultValue, ignoreCase);
    }

    public override object GetField(string name, int hash, bool lvalue, bool calldetected, bool bindprivate)
    {
        // Some hashes return the field itself; others return a new PropertyAccessor bound to this
        // table with a name and the same hash.
        switch (hash)
        {
            case 5144726:
                return new PropertyAccessor(this, "-pty_HashMapLike_Freelist", 5144726);
            case 5741474:
                return new PropertyAccessor(this, "-pty_HashMapLike_Property5741474", 5741474);
            case 42740551:
                return flags;
            case 76061764:
                return new PropertyAccessor(this, "-pty_HashMapLike_Data", 76061764);
            case 142301684:
                return new PropertyAccessor(this, "-pty_HashMapLike_Count", 142301684);
            case 480756972:
                return occupied;
            case 922671056:
                return lastIndex;
            case 1071652316:
                return new PropertyAccessor(this, "-pty_HashMapLike_Item", 1071652316);
            case 1191633396:
                return new PropertyAccessor(this, "-pty_HashMapLike_Property1191633396", 1191633396);
            case 1639293562:
                return new PropertyAccessor(this, "-pty_HashMapLike_KeysOrNull", 1639293562);
            case 1395555037:
                return lastKey;
            case 2022294396:
                return threshold;
            case 1280549057:
                return count;
            case 1537812987:
                return capacity;
            case 1313416818:
                return values;
            case 2048392659:
                return keys;
        }
        return base.GetField(name, hash, lvalue, calldetected, bindprivate);
    }

    public override double GetNumberField(string name, int hash, bool lvalue, bool ignoreCase)
    {
        switch (hash)
        {
            case 922671056:
                return lastIndex;
            case 480756972:
                return occupied;
            case 1280549057:
                return count;
            case 1395555037:
                return lastKey;
            case 2022294396:
                return threshold;
            case 1537812987:
                return capacity;
        }
        return base.GetNumberField(name, hash, lvalue, ignoreCase);
    }

    public override void ListProperties(ElementList3<string> symbols)
    {
        symbols.Add("-pty_HashMapLike_Count");
        symbols.Add("-pty_HashMapLike_Data");
        symbols.Add("%Rt_Dispx2");
        symbols.Add("%Rt_Dispx3");
        symbols.Add("%Rt_FindIndex");
        symbols.Add("%Rt_Freelist");
        symbols.Add("%Rt_Item");
        symbols.Add("%Rt_Last_IndexX");
        symbols.Add("init");
        base.ListProperties(symbols);
    }
}
