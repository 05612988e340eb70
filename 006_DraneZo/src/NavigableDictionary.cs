/*
 * Extends SortedDictionary with lower, higher, ceiling and floor lookups for both keys and
 * entries. Each lookup passes a one-element array to LocateKey as a slot for a list of keys, then
 * reads an index pair from the result. Lower and Higher read the first index and treat a negative
 * one as no match. Ceiling and Floor read the second index and treat one equal to the list's count
 * as no match. A miss returns default, which for a value-type key such as int looks the same as a
 * real key of 0.
 */
using System.Collections.Generic;

internal sealed partial class NavigableDictionary<T0, T1> : SortedDictionary<T0, T1>
{
    public T0 LowerKey(T0 key)
    {
        List<T0>[] values = new List<T0>[1] { new List<T0>() };
        Pair4<int, int> locatedPair = LocateKey(key, moveLeft: true, values);
        if (locatedPair.GetFirst() < 0)
        {
            return default(T0);
        }
        return values[0][locatedPair.GetFirst()];
    }

    public KeyValuePair<T0, T1> LowerEntry(T0 key)
    {
        List<T0>[] values = new List<T0>[1] { new List<T0>() };
        Pair4<int, int> locatedPair = LocateKey(key, moveLeft: true, values);
        if (locatedPair.GetFirst() < 0)
        {
            return default(KeyValuePair<T0, T1>);
        }
        T0 keyLocated = values[0][locatedPair.GetFirst()];
        // The value comes from a second lookup through the base indexer, using the key just found.
        return new KeyValuePair<T0, T1>(keyLocated, base[keyLocated]);
    }

    public T0 HigherKey(T0 key)
    {
        List<T0>[] values = new List<T0>[1] { new List<T0>() };
        Pair4<int, int> locatedPair = LocateKey(key, moveLeft: false, values);
        if (locatedPair.GetFirst() < 0)
        {
            return default(T0);
        }
        return values[0][locatedPair.GetFirst()];
    }

    public KeyValuePair<T0, T1> HigherEntry(T0 key)
    {
        List<T0>[] values = new List<T0>[1] { new List<T0>() };
        Pair4<int, int> locatedPair = LocateKey(key, moveLeft: false, values);
        if (locatedPair.GetFirst() < 0)
        {
            return default(KeyValuePair<T0, T1>);
        }
        T0 keyLocated = values[0][locatedPair.GetFirst()];
        return new KeyValuePair<T0, T1>(keyLocated, base[keyLocated]);
    }

    public T0 CeilingKey(T0 key)
    {
        List<T0>[] values = new List<T0>[1] { new List<T0>() };
        Pair4<int, int> locatedPair = LocateKey(key, moveLeft: false, values);
        // Unlike LowerKey and HigherKey, this checks the second index against the list count
        // rather than the first index against zero.
        if (locatedPair.GetSecond() == values[0].Count)
        {
            return default(T0);
        }
        return values[0][locatedPair.GetSecond()];
    }

    public KeyValuePair<T0, T1> CeilingEntry(T0 key)
    {
        List<T0>[] values = new List<T0>[1] { new List<T0>() };
        Pair4<int, int> locatedPair = LocateKey(key, moveLeft: false, values);
        if (locatedPair.GetSecond() == values[0].Count)
        {
            return default(KeyValuePair<T0, T1>);
        }
        T0 keyLocated = values[0][locatedPair.GetSecond()];
        return new KeyValuePair<T0, T1>(keyLocated, base[keyLocated]);
    }

    public T0 FloorKey(T0 key)
    {
        List<T0>[] values = new List<T0>[1] { new List<T0>() };
        Pair4<int, int> locatedPair = LocateKey(key, moveLeft: true, values);
        if (locatedPair.GetSecond() == values[0].Count)
        {
            return default(T0);
        }
        return values[0][locatedPair.GetSecond()];
    }

    public KeyValuePair<T0, T1> FloorEntry(T0 key)
    {
        List<T0>[] values = new List<T0>[1] { new List<T0>() };
        // Uses moveLeft true like LowerEntry, but reads the second index with the count test that
        // the ceiling methods use.
        Pair4<int, int> locatedPair = LocateKey(key, moveLeft: true, values);
        if (locatedPair.GetSecond() == values[0].Count)
        {
            return default(KeyValuePair<T0, T1>);
        }
        T0 keyLocated = values[0][locatedPair.GetSecond()];
        return new KeyValuePair<T0, T1>(keyLocated, base[keyLocated]);
    }

    public T1 GetValueOrDefault(T0 key)
    {
        // Makes two lookups when the key is present. An absent key returns default(T1), so a
        // stored default value cannot be told apart from a missing key.
        if (base.ContainsKey(key))
        {
            return base[key];
        }
        return default(T1);
    }
}
