sealed partial class IntKeyTable<T_c> :
    DynamicMemberBase,
    ICollectionAdapter,
    IPropertyAccessor,
    IAccessor,
    IValueConverter<int, T_c>,
    IMapProvider
{
    /// <summary>
    /// Holds two flag bits per slot, sixteen slots per int: a slot's bits sit in word index
    /// &gt;&gt; 4 at shift (index &amp; 15) &lt;&lt; 1, and read 2 for empty, 1 for deleted and 0
    /// for occupied. Slot 37, for example, is in word 2 at shift 10.
    /// </summary>
    public int[] m_buckets;
    /// <summary>
    /// Parallel to m_values and indexed by slot; a key stays here after removal and counts only
    /// while the slot's flags say occupied.
    /// </summary>
    public int[] m_keys;
    public T_c[] m_values;
    /// <summary>
    /// Slot count; the probing code masks with m_allocatedSlots - 1, so this is treated as a power
    /// of two.
    /// </summary>
    public int m_allocatedSlots;
    /// <summary>
    /// Live entries: raised on each new insert and lowered by Remove.
    /// </summary>
    public int m_entries;
    /// <summary>
    /// Counts slots that have left the empty state, whether occupied or deleted; Remove leaves it
    /// unchanged, so deleted slots still count toward the resize threshold.
    /// </summary>
    public int m_count;
    /// <summary>
    /// Threshold that Insert compares m_count against before probing; the probe mask itself comes
    /// from m_allocatedSlots.
    /// </summary>
    public int m_capacityMask;
    /// <summary>
    /// One-entry lookup cache shared by ContainsKey and Remove; an index of -1 means no cached hit.
    /// </summary>
    public int m_cachedKey;
    public int m_cachedIndex;

    #region Constructor

    /// <summary>
    /// m_cachedKey defaults to 0, so without the -1 index a ContainsKey(0) on a new table would
    /// report a hit at slot 0.
    /// </summary>
    public IntKeyTable()
    {
        ResetCache(this);
    }

    protected static void ResetCache<T>(IntKeyTable<T> a)
    {
        a.m_cachedIndex = -1;
    }
    #endregion

    /// <summary>
    /// Returns null for a null adapter, otherwise whatever the adapter's CreateCopy&lt;T&gt;
    /// produces.
    /// </summary>
    public static object ResolveValue<T>(ICollectionAdapter a)
    {
        if (a == null)
            return null;

        object oc_dest = a.CreateCopy<T>();
        return oc_dest;
    }

    /// <summary>
    /// The K_ and V_ type arguments are not used; the result is this table's CreateCopy&lt;T_c&gt;.
    /// </summary>
    public object CreateMap<K_, V_>()
    {
        IntKeyTable<T_c> oc_src = this;
        object oc_dest = oc_src.CreateCopy<T_c>();
        return oc_dest;
    }

    public void Insert(int key, T_c value)
    {
        // Resize the table when the used slots reach the threshold
        if (m_count >= m_capacityMask)
        {
            // When fewer than half the slots hold live entries (16 slots with 7 entries, since 16
            // > 14), Select gets m_allocatedSlots - 1; otherwise it gets m_allocatedSlots + 1.
            if (m_allocatedSlots > m_entries << 1)
                Select(m_allocatedSlots - 1);
            else
                Select(m_allocatedSlots + 1);
        }

        // Fetch key
        int loc;
        int[] record_Buckets = m_buckets;
        int[] record_Keys = m_keys;
        // This local mask comes from the slot count and is separate from the m_capacityMask field
        // used as the threshold above.
        int capacityMask = m_allocatedSlots - 1;
        int hashKey = key;

        // The key itself is the hash, so the home slot is its low bits: with 16 slots, key 37
        // starts at slot 5.
        int curIndex = hashKey & capacityMask;
        int firstDeletedIndex = -1;
        int flags = 0;

        // An empty home slot is taken at once, without probing.
        if ((record_Buckets[curIndex >> 4] >> ((curIndex & 15) << 1) & 3 & 2) != 0)
            loc = curIndex;
        else
        {
            // The step is forced odd, so in a power-of-two table the probe visits every slot
            // before it repeats. For key 37 with 16 slots, (4 ^ 296) | 1 = 301, masked to 13, so
            // the probe runs 5, 2, 15, 12 and so on.
            int collisionOffset = (hashKey >> 3 ^ hashKey << 3 | 1) & capacityMask;
            while (true)
            {
                // the key was located
                if (record_Keys[curIndex] == key)
                    break;

                // The key is tested before the flags, so a matching key in a deleted slot stops
                // the search and that slot is reused.
                flags = record_Buckets[curIndex >> 4] >> ((curIndex & 15) << 1) & 3;

                // the location is empty
                if ((flags & 2) != 0)
                    break;

                // a deleted location can take the item if the key is not located
                if (firstDeletedIndex == -1 && (flags & 1) != 0)
                    firstDeletedIndex = curIndex;

                curIndex = curIndex + collisionOffset & capacityMask;
            }

            // If the item was not found, the item is inserted in a deleted location
            if (firstDeletedIndex != -1 && (record_Buckets[curIndex >> 4] >> ((curIndex & 15) << 1) & 3 & 2) != 0)
                loc = firstDeletedIndex;
            else
                loc = curIndex;
        }

        // Insert item in the location (either free or deleted)
        flags = record_Buckets[loc >> 4] >> ((loc & 15) << 1) & 3;
        // For an empty slot, the code stores the pair, clears both bits to mark the slot occupied,
        // and counts it in both m_entries and m_count.
        if ((flags & 2) != 0)
        {
            record_Keys[loc] = key;
            m_values[loc] = value;

            record_Buckets[loc >> 4] &= ~(3 << ((loc & 15) << 1));

            m_entries++;
            m_count++;

            return;
        }
        else
        if ((flags & 1) != 0)
        {
            // A reused deleted slot is already counted in m_count, so only m_entries rises.
            record_Keys[loc] = key;
            m_values[loc] = value;

            record_Buckets[loc >> 4] &= ~(3 << ((loc & 15) << 1));

            m_entries++;
            return;
        }
        else
        {
            // Flags of 0 mean the key is already present, so only the value is replaced and no
            // count changes.
            m_values[loc] = value;
            return;
        }
    }

    /// <summary>
    /// Returns the slot of an occupied entry with this key, or -1. It uses the same home slot and
    /// odd step as Insert and stops only after one full cycle back to the start, so a miss costs
    /// m_allocatedSlots probes. A table with 0 slots returns -1 without touching the arrays.
    /// </summary>
    public int FindSlot(int key)
    {
        if (m_allocatedSlots != 0)
        {
            int capacityMask, curIndex, record_Flags, jumpValue, endingIndex;
            int[] record_Buckets = m_buckets, record_Keys = m_keys;
            capacityMask = m_allocatedSlots - 1;
            int hashKey = key;
            curIndex = hashKey & capacityMask;
            jumpValue = (hashKey >> 3 ^ hashKey << 3 | 1) & capacityMask;
            endingIndex = curIndex;
            do
            {
                if (record_Keys[curIndex] == key)
                {
                    record_Flags = record_Buckets[curIndex >> 4] >> ((curIndex & 15) << 1) & 3;

                    // A matching key in an empty slot is a leftover array value, not an entry, so
                    // probing goes on; continue jumps to the loop test, which ends the search once
                    // the start is reached again.
                    if ((record_Flags & 2) != 0)
                    {
                        curIndex = curIndex + jumpValue & capacityMask;
                        if (curIndex != endingIndex)
                            continue;

                        break;
                    }

                    // A matching key in a deleted slot is reported as absent.
                    if ((record_Flags & 1) != 0)
                        return -1;

                    return curIndex;
                }

                curIndex = curIndex + jumpValue & capacityMask;
            } while (curIndex != endingIndex);
        }

        return -1;
    }

    /// <summary>
    /// Answers from the one-entry cache when the key matches and a slot is cached. Otherwise it
    /// falls back to FindSlot and caches a hit; misses are not cached.
    /// </summary>
    public bool ContainsKey(int key)
    {
        int indexofKey = -1;
        if (m_cachedKey == key)
        {
            indexofKey = m_cachedIndex;

            if (indexofKey != -1)
                return true;
        }

        indexofKey = FindSlot(key);

        if (indexofKey != -1)
        {
            m_cachedKey = key;
            m_cachedIndex = indexofKey;
            return true;
        }

        return false;
    }

    /// <summary>
    /// The slot is flagged deleted rather than emptied because Insert's probe stops at the first
    /// empty slot and would then miss keys placed beyond it; m_count is left as is.
    /// </summary>
    public bool Remove(int key)
    {
        // Remove key and set location to deleted
        int indexofKey = -1;

        // A cached index is used directly when the key matches; a cached -1 falls through to
        // FindSlot.
        if (m_cachedKey == key)
        {
            indexofKey = m_cachedIndex;
        }

        if (indexofKey == -1)
        {
            indexofKey = FindSlot(key);

            if (indexofKey == -1)
                return false;
        }

        // Reset the cached index so that the removed key does not remain inside the cache
        if (m_cachedKey == key)
            m_cachedIndex = -1;

        // Only an occupied slot (flags 0) is changed, and setting bit 1 marks it deleted. The
        // method returns true once any slot index is found.
        if ((m_buckets[indexofKey >> 4] >> ((indexofKey & 15) << 1) & 3) == 0)
        {
            // Change the flags to "D" (Deleted)
            m_buckets[indexofKey >> 4] |= 1 << ((indexofKey & 15) << 1);

            // Reduce the count of items
            m_entries--;

            // Release the reference held by the removed value
            m_values[indexofKey] = default(T_c);
        }

        // Item is removed
        return true;
    }

    /// <summary>
    /// The enumerator is built over this live table.
    /// </summary>
    public object GetEntries()
    {
        return new BitSetEnumerator<T_c>(this);
    }

    /// <summary>
    /// Numeric setter keyed by field id; each id names the same field in every accessor below, so
    /// 922671056 is m_cachedIndex throughout. The int cast truncates, so 7.9 stores 7 while 7.9 is
    /// returned. Unknown ids go to the base class.
    /// </summary>
    public override double GetDoubleWithFlag(string prop, int field, double value, bool throwOnError)
    {
        switch (field)
        {
            case 922671056:
                m_cachedIndex = (int)value;
                return value;
            case 1395555037:
                m_cachedKey = (int)value;
                return value;
            case 2022294396:
                m_capacityMask = (int)value;
                return value;
            case 480756972:
                m_count = (int)value;
                return value;
            case 1280549057:
                m_entries = (int)value;
                return value;
            case 1537812987:
                m_allocatedSlots = (int)value;
                return value;
        }

        return base.GetDoubleWithFlag(prop, field, value, throwOnError);
    }

    /// <summary>
    /// Object setter for the same ids. Int fields convert through StringOps.ToInt32, while the
    /// three arrays are cast directly, and a value of the wrong array type throws
    /// InvalidCastException. Only this setter can replace the arrays.
    /// </summary>
    public override object SetObjectWithFlag(string prop, int field, object value, bool throwOnError)
    {
        switch (field)
        {
            case 922671056:
                m_cachedIndex = StringOps.ToInt32(value);
                return value;
            case 1395555037:
                m_cachedKey = StringOps.ToInt32(value);
                return value;
            case 2022294396:
                m_capacityMask = StringOps.ToInt32(value);
                return value;
            case 480756972:
                m_count = StringOps.ToInt32(value);
                return value;
            case 1280549057:
                m_entries = StringOps.ToInt32(value);
                return value;
            case 1537812987:
                m_allocatedSlots = StringOps.ToInt32(value);
                return value;
            case 1313416818:
                m_values = (T_c[])value;
                return value;
            case 2048392659:
                m_keys = (int[])value;
                return value;
            case 42740551:
                m_buckets = (int[])value;
                return value;
        }

        return base.SetObjectWithFlag(prop, field, value, throwOnError);
    }

    /// <summary>
    /// Getter by field id. Field ids return the current value (int fields boxed, arrays by
    /// reference), and the other listed ids return a TargetMethodBinding carrying this table, a
    /// decoded name and the same id.
    /// </summary>
    public override object GetFlags(string prop, int field, bool include, bool checkConstant, bool includePrinted)
    {
        switch (field)
        {
            case 5144726:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580572031), 5144726);
            case 5741474:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580438273), 5741474);
            case 76061764:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580436764), 76061764);
            case 42740551:
                return m_buckets;
            case 142301684:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580433793), 142301684);
            case 1071652316:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579381710), 1071652316);
            case 922671056:
                return m_cachedIndex;
            case 480756972:
                return m_count;
            case 1191633396:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580225753), 1191633396);
            case 1639293562:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579488486), 1639293562);
            case 1395555037:
                return m_cachedKey;
            case 2022294396:
                return m_capacityMask;
            case 1280549057:
                return m_entries;
            case 1537812987:
                return m_allocatedSlots;
            case 1313416818:
                return m_values;
            case 2048392659:
                return m_keys;
        }

        return base.GetFlags(prop, field, include, checkConstant, includePrinted);
    }

    /// <summary>
    /// Numeric getter for the six int fields only; the array ids are left to the base class.
    /// </summary>
    public override double GetNumberWithFlags(string a, int field, bool throwOnError, bool checkConstant)
    {
        switch (field)
        {
            case 1395555037:
                return m_cachedKey;
            case 2022294396:
                return m_capacityMask;
            case 1537812987:
                return m_allocatedSlots;
            case 480756972:
                return m_count;
            case 922671056:
                return m_cachedIndex;
            case 1280549057:
                return m_entries;
        }

        return base.GetNumberWithFlags(a, field, throwOnError, checkConstant);
    }

    /// <summary>
    /// Adds nine decoded names to the list before the base class adds its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> list)
    {
        list.Add(StringDecoder2.GetString(1579381725));
        list.Add(StringDecoder2.GetString(1579381743));
        list.Add(StringDecoder2.GetString(1579381759));
        list.Add(StringDecoder2.GetString(1579381646));
        list.Add(StringDecoder2.GetString(1580717151));
        list.Add(StringDecoder2.GetString(1579381662));
        list.Add(StringDecoder2.GetString(1579381557));
        list.Add(StringDecoder2.GetString(1579381679));
        list.Add(StringDecoder2.GetString(1580210394));
        base.SetHandler(list);
    }
}
