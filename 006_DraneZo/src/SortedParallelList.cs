/*
 * Maps int keys to objects using two parallel arrays, with keys[0..count) kept in ascending order
 * so lookups can use nng.dktq. Its result is treated like Array.BinarySearch: a non-negative value
 * is the slot of an existing key, and a negative value is the bitwise complement of the insertion
 * point. Inserts and removals shift the tail of both arrays together. Growth goes through
 * EnsureCapacity and Resize, which replace both arrays at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

#nullable enable
[DebuggerStepThrough]
internal sealed class SortedParallelList : IEnumerable<KeyValuePair<int, object>>, IEnumerable
{
    private int[] keys;
    private object[] values;
    private int count;

    public SortedParallelList()
    {
        int[] keyArray = new int[16];
        keys = keyArray;
        object[] valueArray = new object[16];
        values = valueArray;
    }

    /// <summary>
    /// A capacity of zero is accepted; the first insert then grows the arrays to 16 through
    /// EnsureCapacity.
    /// </summary>
    public SortedParallelList(int capacity)
    {
        if (capacity < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.cpps(-1036953483));
        }
        keys = new int[capacity];
        values = new object[capacity];
    }

    public void Add(int key, object value)
    {
        // Duplicate keys throw; use the indexer setter to overwrite a value.
        int num = nng.dktq(keys, 0, count, key);
        if (num >= 0)
        {
            throw new ArgumentException(StringTable.cpps(-1036593991));
        }
        Insert(~num, key, value);
    }

    public int GetCapacity()
    {
        return keys.Length;
    }

    /// <summary>
    /// Shrinking below count throws. A length of zero, which is only possible when count is zero,
    /// resets to 16 slots rather than empty arrays, so TrimExcess on an empty list of capacity 32
    /// leaves 16.
    /// </summary>
    public void Resize(int length)
    {
        if (length != keys.Length)
        {
            if (length < count)
            {
                throw new ArgumentOutOfRangeException(StringTable.cpps(-1036953600));
            }
            if (length > 0)
            {
                int[] newKeys = new int[length];
                object[] newValues = new object[length];
                if (count > 0)
                {
                    Array.Copy(keys, 0, newKeys, 0, count);
                    Array.Copy(values, 0, newValues, 0, count);
                }
                keys = newKeys;
                values = newValues;
                return;
            }
            int[] keyArray = new int[16];
            keys = keyArray;
            object[] valueArray = new object[16];
            values = valueArray;
        }
    }

    public int GetCount()
    {
        return count;
    }

    public void Clear()
    {
        count = 0;
        int[] keyArray = new int[16];
        keys = keyArray;
        object[] valueArray = new object[16];
        values = valueArray;
    }

    /// <summary>
    /// Returns a list with the same capacity but no entries: count is zeroed and both arrays are
    /// replaced with new empty ones, so nothing is copied from or shared with this list.
    /// </summary>
    public SortedParallelList Clone()
    {
        SortedParallelList clone = (SortedParallelList)MemberwiseClone();
        clone.count = 0;
        int[] keyArray = new int[keys.Length];
        clone.keys = keyArray;
        object[] valueArray = new object[values.Length];
        clone.values = valueArray;
        return clone;
    }

    public bool ContainsKey(int key)
    {
        return IndexOfKey(key) >= 0;
    }

    public bool IsKeyPresent(int key)
    {
        return IndexOfKey(key) >= 0;
    }

    public bool ContainsValue(object value)
    {
        return IndexOfValue(value) >= 0;
    }

    private void EnsureCapacity(int min)
    {
        // Doubles the capacity, starting at 16 from zero, and never goes below min: a full list of
        // 16 grows to 32.
        int length = keys.Length == 0 ? 16 : keys.Length * 2;
        if (length < min)
        {
            length = min;
        }
        Resize(length);
    }

    public object GetValueAt(int index)
    {
        if (index < 0 || index >= count)
        {
            throw new ArgumentOutOfRangeException(StringTable.cpps(-1036953589));
        }
        return values[index];
    }

    public int GetKeyAt(int index)
    {
        if (index < 0 || index >= count)
        {
            throw new ArgumentOutOfRangeException(StringTable.cpps(-1036953578));
        }
        return keys[index];
    }

    /// <summary>
    /// Reading a missing key returns null, which cannot be told apart from a stored null. Writing
    /// updates an existing key in place or inserts it at its sorted slot.
    /// </summary>
    [IndexerName("Item")]
    public object this[int key]
    {
        get
        {
            int num = IndexOfKey(key);
            if (num < 0)
            {
                return null;
            }
            return values[num];
        }

        set
        {
            int num = nng.dktq(keys, 0, count, key);
            if (num >= 0)
            {
                values[num] = value;
            }
            else
            {
                Insert(~num, key, value);
            }
        }
    }

    public int IndexOfKey(int key)
    {
        int num = nng.dktq(keys, 0, count, key);
        if (num < 0)
        {
            return -1;
        }
        return num;
    }

    public int IndexOfValue(object value)
    {
        // A linear scan with Equals over the first count slots only, so cleared trailing slots
        // never match.
        return Array.IndexOf(values, value, 0, count);
    }

    private void Insert(int index, int key, object value)
    {
        if (count == keys.Length)
        {
            EnsureCapacity(count + 1);
        }
        // Example: with keys [2,5,9], key 7 gives index 2, so 9 moves to slot 3 and 7 takes slot
        // 2.
        if (index < count)
        {
            Array.Copy(keys, index, keys, index + 1, count - index);
            Array.Copy(values, index, values, index + 1, count - index);
        }
        keys[index] = key;
        values[index] = value;
        count++;
    }

    public void RemoveAt(int index)
    {
        if (index < 0 || index >= count)
        {
            throw new ArgumentOutOfRangeException(StringTable.cpps(-1036953567));
        }
        count--;
        if (index < count)
        {
            Array.Copy(keys, index + 1, keys, index, count - index);
            Array.Copy(values, index + 1, values, index, count - index);
        }
        // Clearing the vacated last slot drops the array's reference to the removed value.
        keys[count] = 0;
        values[count] = null;
    }

    public void Remove(int key)
    {
        int num = IndexOfKey(key);
        if (num >= 0)
        {
            RemoveAt(num);
        }
    }

    public void SetValueAt(int index, object value)
    {
        if (index < 0 || index >= count)
        {
            throw new ArgumentOutOfRangeException(StringTable.cpps(-1036953556));
        }
        values[index] = value;
    }

    public void TrimExcess()
    {
        Resize(count);
    }

    public IEnumerator<KeyValuePair<int, object>> GetEnumerator()
    {
        // Take(count) bounds the keys, and Zip stops at the shorter sequence, so unused value
        // slots never appear.
        IEnumerable<int> arg = keys.Take(count);
        object[] arg2 = values;
        Func<int, object, KeyValuePair<int, object>> func = (key, value) => new KeyValuePair<int, object>(key, value);
        return arg.Zip(arg2, func).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
