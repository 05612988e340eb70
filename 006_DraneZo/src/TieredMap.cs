/*
 * Stores values keyed by CachedString in one of two tiers. A capacity of 6 or more starts in a
 * KeyValueMap2; otherwise nothing exists until the first write creates a LinkedMap, which holds up
 * to 8 entries before a further write promotes everything to a KeyValueMap2. Promotion copies each
 * small entry into a new large map of initial capacity 13 and drops the small map, and nothing
 * moves data back. Every member checks largeMap first, then _smallMap, and otherwise treats the
 * map as empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

internal class TieredMap<TValue> : IEnumerable<KeyValuePair<CachedString, TValue>>
{
    internal KeyValueMap2<TValue> largeMap;
    private readonly bool _shouldCacheHashCodes;
    private LinkedMap<TValue> _smallMap;

    #region ctors
    public TieredMap(int capacity, bool shouldCacheHashCodes)
    {
        _shouldCacheHashCodes = shouldCacheHashCodes;
        // Smaller capacities leave both tiers null, so storage is created lazily on the first
        // write.
        if (capacity >= 6)
        {
            largeMap = new KeyValueMap2<TValue>(capacity);
        }
    }

    /// <summary>
    /// Adopts an existing large map as it is; the hash-code flag is forced true and only matters if
    /// a small map is created later, which happens only when llMap is null.
    /// </summary>
    protected TieredMap(KeyValueMap2<TValue> llMap)
    {
        _shouldCacheHashCodes = true;
        largeMap = llMap;
    }
    #endregion

    #region Get/Set

    internal TValue this[CachedString key]
    {
        get
        {
            // A missing key reads as default(TValue), so here a stored default looks the same as
            // absence; TryGetValue tells them apart.
            return TryGetValue(key, out TValue value) 
                ? value 
                : default;
        }

        set
        {
            if (largeMap != null)
            {
                largeMap[key] = value;
            }
            else if (_smallMap != null)
            {
                // Below 8 entries the write stays in the small map; at 8 entries even an overwrite
                // of an existing key promotes to the large tier.
                if (_smallMap.GetCount() < 8)
                {
                    _smallMap[key] = value;
                }
                else
                {
                    ResizeAndPut(key, value, tryAdd: false);
                }
            }
            else
            {
                _smallMap = new LinkedMap<TValue>(key, value, _shouldCacheHashCodes);
            }
        }
    }
    #endregion

    public bool TryGetValue(CachedString key, out TValue value)
    {
        if (largeMap != null)
        {
            return largeMap.TryGetValue(key, out value);
        }

        if (_smallMap != null)
        {
            return _smallMap.TryGetValue(key, out value);
        }

        value = default;
        return false;
    }
    
    public void UpdateWithState<TState>(CachedString key, Func<TValue, TState, TValue> addValueFactory, TState factoryArgument)
    {
        if (largeMap != null)
        {
            largeMap.Update(key, addValueFactory, factoryArgument);
        }
        else if (_smallMap != null)
        {
            _smallMap.Update(key, addValueFactory, factoryArgument);
        }
        else
        {
            // With no storage, the factory runs with default(TValue) to make the first value;
            // updates on an existing small map skip the size check, so only the indexer, TryAdd
            // and AddOrReplace promote.
            _smallMap = new LinkedMap<TValue>(key, addValueFactory(default, factoryArgument), _shouldCacheHashCodes);
        }
    }

    private bool ResizeAndPut(CachedString key, TValue value, bool tryAdd)
    {
        // Copies every small entry before placing the new key, so with tryAdd set and a key
        // already present, TryAdd returns false, yet the promotion still takes effect.
        var llMap = new KeyValueMap2<TValue>(13);
        
        using (var enumerator = _smallMap.GetPairEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;
                llMap[entry.Key] = entry.Value;
            }
        }

        bool added;
        if (tryAdd)
        {
            added = llMap.TryAdd(key, value);
        }
        else
        {
            llMap[key] = value;
            added = true;
        }

        largeMap = llMap;
        _smallMap = null;
        
        return added;
    }

    public bool TryAdd(CachedString key, TValue value)
    {
        if (largeMap != null)
        {
            return largeMap.TryAdd(key, value);
        }

        if (_smallMap == null)
        {
            // The first entry goes in here and is reported as added.
            _smallMap = new LinkedMap<TValue>(key, value, _shouldCacheHashCodes);
            return true;
        }
        
        // Check if adding next element will overflow the small map's capacity.
        if (_smallMap.GetCount() + 1 >= 9)
        {
            return ResizeAndPut(key, value, tryAdd: true);
        }
        
        return _smallMap.TryAdd(key, value, true);
    }

    public void AddOrReplace(CachedString key, TValue value)
    {
        if (largeMap != null)
        {
            largeMap[key] = value;
            return;
        }

        if (_smallMap == null)
        {
            _smallMap = new LinkedMap<TValue>(key, value, _shouldCacheHashCodes);
            return;
        }
        
        // Check if adding next element will overflow the small map's capacity.
        if (_smallMap.GetCount() + 1 >= 9)
        {
            ResizeAndPut(key, value, tryAdd: false);
            return;
        }
        
        _smallMap.TryAdd(key, value, false);
    }

    /// <summary>
    /// Clears whichever tier exists without resetting largeMap, so a promoted map stays in the
    /// large tier after clearing.
    /// </summary>
    public void Clear()
    {
        if (largeMap != null)
        {
            largeMap.Clear();
        }

        if (_smallMap != null)
        {
            _smallMap.Clear();
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal int GetCount()
    {
        if (largeMap != null)
        {
            return largeMap.Count;
        }

        if (_smallMap != null)
        {
            return _smallMap.GetCount();
        }

        return 0;
    }
    
    IEnumerator<KeyValuePair<CachedString, TValue>> IEnumerable<KeyValuePair<CachedString, TValue>>.GetEnumerator()
    {
        if (largeMap != null)
        {
            // The inner enumerators are cast to the interface type; with no storage, an empty
            // sequence's enumerator is returned instead.
            return (IEnumerator<KeyValuePair<CachedString, TValue>>)largeMap.CreateEnumerator();
        }

        if (_smallMap != null)
        {
            return (IEnumerator<KeyValuePair<CachedString, TValue>>)_smallMap.GetPairEnumerator();
        }

        return Enumerable.Empty<KeyValuePair<CachedString, TValue>>().GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        if (largeMap != null)
        {
            return (IEnumerator)largeMap.CreateEnumerator();
        }

        if (_smallMap != null)
        {
            return (IEnumerator)_smallMap.GetPairEnumerator();
        }

        return Enumerable.Empty<KeyValuePair<CachedString, TValue>>().GetEnumerator();
    }

    public bool ContainsKey(CachedString key)
    {
        if (largeMap != null)
        {
            return largeMap.ContainsKey(key);
        }

        // With no storage at all, the lookup reports false rather than throwing.
        return _smallMap != null && _smallMap.ContainsKey(key);
    }

    public bool Remove(CachedString key)
    {
        if (largeMap != null)
        {
            return largeMap.Remove(key);
        }

        return _smallMap != null && _smallMap.Remove(key);
    }

    internal void SetOwnership(bool checkKeys)
    {
        // Only the current small map gets the setting; it is not kept here, so a large map or a
        // small map created later is unaffected.
        if (_smallMap != null)
        {
            _smallMap.SetCheckKeys(checkKeys);
        }
    }
}
