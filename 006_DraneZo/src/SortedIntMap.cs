/*
 * Maps int keys to objects using two parallel arrays whose first count slots are kept in ascending
 * key order. Lookups are binary searches, while inserts and removals shift the tail of both
 * arrays. Add, the indexer setter and Insert treat a negative search result as the bitwise
 * complement of the insertion point. Capacity starts at 16, doubles when full, and can be set or
 * trimmed explicitly. Enumeration pairs the live keys with the values in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

[DebuggerStepThrough]
internal sealed class SortedIntMap : IEnumerable<KeyValuePair<int, object>>, IEnumerable
{
    private int[] keys;
    private object[] values;
    /// <summary>
    /// Number of live entries; slots at count and beyond are unused.
    /// </summary>
    private int count;

    public SortedIntMap()
    {
        keys = new int[16];
        values = new object[16];
    }

    /// <summary>
    /// Size zero is allowed; the first insert then grows the capacity to 16.
    /// </summary>
    public SortedIntMap(int size)
    {
        if (size < 0) {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580464342));
        }

        keys = new int[size];
        values = new object[size];
    }

    public void Add(int index, object value)
    {
        // A negative result is read as the complement of the insertion point. With keys {2,5} and
        // index 3 it is ~1, so Insert places the new key at slot 1. An existing key throws
        // instead.
        int num = ArrayUtil.BinarySearch(keys, 0, count, index);
        if (num >= 0) {
            throw new ArgumentException(StringDecoder2.GetString(1580483718));
        }

        Insert(~num, index, value);
    }

    internal int GetCapacity()
    {
        return keys.Length;
    }

    internal void SetCapacity(int value)
    {
        if (value == keys.Length) {
            return;
        }

        // Shrinking below the live count throws. Since negative values also fail this check, the
        // else branch below is reached only with value 0 and no entries, and it allocates 16 slots
        // rather than empty arrays.
        if (value < count) {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580464363));
        }

        if (value > 0) {
            int[] destinationArray = new int[value];
            object[] destinationArray2 = new object[value];
            if (count > 0) {
                Array.Copy(keys, 0, destinationArray, 0, count);
                Array.Copy(values, 0, destinationArray2, 0, count);
            }

            keys = destinationArray;
            values = destinationArray2;
        } else {
            keys = new int[16];
            values = new object[16];
        }
    }

    internal int GetCount()
    {
        return count;
    }

    public void Clear()
    {
        count = 0;
        keys = new int[16];
        values = new object[16];
    }

    public SortedIntMap Clone()
    {
        // The clone keeps the capacity but starts empty; no entries are copied.
        SortedIntMap clone = (SortedIntMap)MemberwiseClone();
        clone.count = 0;
        clone.keys = new int[keys.Length];
        clone.values = new object[values.Length];
        return clone;
    }

    public bool ContainsKey(int index)
    {
        return IndexOfKey(index) >= 0;
    }

    public bool HasKey(int index)
    {
        return IndexOfKey(index) >= 0;
    }

    public bool ContainsValue(object value)
    {
        return IndexOfValue(value) >= 0;
    }

    private void EnsureCapacity(int minCapacity)
    {
        // Doubles the capacity, e.g. 16 to 32; minCapacity wins only when doubling is still too
        // small.
        int num = ((keys.Length == 0) ? 16 : (keys.Length * 2));
        if (num < minCapacity) {
            num = minCapacity;
        }

        SetCapacity(num);
    }

    public object GetValueAt(int index)
    {
        if (index < 0 || index >= count) {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580464380));
        }

        return values[index];
    }

    public int GetKeyAt(int index)
    {
        if (index < 0 || index >= count) {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580464369));
        }

        return keys[index];
    }

    internal object this[int index]
    {
        // Returns null for a missing key, so a stored null and an absent key look the same.
        get
        {
            int num = IndexOfKey(index);
            if (num < 0) {
                return null;
            }

            return values[num];
        }
        set
        {
            // Unlike Add, an existing key is overwritten instead of throwing.
            int num = ArrayUtil.BinarySearch(keys, 0, count, index);
            if (num >= 0) {
                values[num] = value;
                return;
            }

            Insert(~num, index, value);
        }
    }

    public int IndexOfKey(int index)
    {
        int num = ArrayUtil.BinarySearch(keys, 0, count, index);
        if (num < 0) {
            return -1;
        }

        return num;
    }

    public int IndexOfValue(object value)
    {
        // Linear search over the live slots only, using Array.IndexOf equality.
        return Array.IndexOf(values, value, 0, count);
    }

    private void Insert(int i, int index, object value)
    {
        // Grows only when every slot is used, before shifting, so the shift below always has room.
        if (count == keys.Length) {
            EnsureCapacity(count + 1);
        }

        if (i < count) {
            Array.Copy(keys, i, keys, i + 1, count - i);
            Array.Copy(values, i, values, i + 1, count - i);
        }

        keys[i] = index;
        values[i] = value;
        count++;
    }

    public void RemoveAt(int i)
    {
        if (i < 0 || i >= count) {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580464266));
        }

        count--;
        if (i < count) {
            Array.Copy(keys, i + 1, keys, i, count - i);
            Array.Copy(values, i + 1, values, i, count - i);
        }

        // Clearing the freed slot drops the array's reference to the removed value.
        keys[count] = 0;
        values[count] = null;
    }

    public void Remove(int index)
    {
        int num = IndexOfKey(index);
        if (num >= 0) {
            RemoveAt(num);
        }
    }

    public void SetValueAt(int i, object value)
    {
        if (i < 0 || i >= count) {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580464287));
        }

        values[i] = value;
    }

    public void TrimExcess()
    {
        // On an empty map this allocates 16 slots, unless the capacity is already zero.
        SetCapacity(count);
    }

    public IEnumerator<KeyValuePair<int, object>> GetEnumerator()
    {
        // Take(count) limits the pairs to live entries, and Zip stops at the shorter sequence, so
        // unused value slots are ignored.
        return keys.Take(count).Zip(values, (int index, object value) => new KeyValuePair<int, object>(index, value))
            .GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
