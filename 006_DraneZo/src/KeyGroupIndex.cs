/*
 * Keeps a two-way index between uint keys and int values. ValuesByKey holds one value per key, and
 * KeysByValue lists the keys stored under each value. Store is the only write path, and every
 * overload and SetItem cast to int and call it. When IsRestricted is set, keys the matcher rejects
 * are dropped, and each accepted write calls OnChanged.
 */
using System.Collections.Generic;

internal sealed class KeyGroupIndex : CharCodeMapBase, IIndexedIdMap, IIdMap
{
    internal readonly Dictionary<uint, int> ValuesByKey = new Dictionary<uint, int>();
    internal readonly Dictionary<int, List<uint>> KeysByValue = new Dictionary<int, List<uint>>();

    public KeyGroupIndex(CharClassMatcher matcher) : base(matcher) { }

    public uint GetKeyAt(int value)
    {
        // Returns the first key stored under the value, or uint.MaxValue when there is none.
        return KeysByValue.TryGetValue(value, out List<uint> keys) ? keys[0] : uint.MaxValue;
    }

    public bool Remove(uint key)
    {
        return ValuesByKey.ContainsKey(key);
    }

    public List<uint> GetKeysAt(int value)
    {
        // For a known value this is the index's own list, so changing it changes the index. An
        // unknown value gets a new empty list.
        return KeysByValue.TryGetValue(value, out List<uint> keys) ? keys : new List<uint>();
    }

    public void Store(uint key, int value)
    {
        if (IsRestricted && !Matcher.MatchesCodePoint(key)) return;
        ValuesByKey[key] = value;

        if (!KeysByValue.ContainsKey(value))
            KeysByValue[value] = new List<uint>();
        KeysByValue[value].Add(key);

        OnChanged();
    }

    public void Store(uint key, uint value)
    {
        // In the default unchecked context a uint above int.MaxValue wraps, so 4294967295 becomes
        // -1.
        Store(key, (int)value);
    }

    public void Store(uint key, char value)
    {
        Store(key, (int)value);
    }

    public void Store(uint key, long value)
    {
        Store(key, (int)value);
    }

    public int GetValue(uint key)
    {
        // A missing key reads as 0, the same as a stored 0.
        return ValuesByKey.TryGetValue(key, out int val) ? val : 0;
    }

    CharCodeEntry IIdMap.GetItem(uint key)
    {
        return new CharCodeEntry(GetValue(key));
    }

    public uint GetKey(CharCodeEntry entry)
    {
        return GetKeyAt(entry.GetCode());
    }

    public List<uint> GetKeys(CharCodeEntry entry)
    {
        return GetKeysAt(entry.GetCode());
    }

    public List<uint> GetAllKeys()
    {
        return new List<uint>(ValuesByKey.Keys);
    }

    public void SetItem(uint key, CharCodeEntry entry)
    {
        Store(key, (int)entry);
    }

    public void Clear()
    {
        ValuesByKey.Clear();
        KeysByValue.Clear();
    }

    public int GetCount()
    {
        return ValuesByKey.Keys.Count;
    }
}
