/*
 * Extends Dictionary to remember keys in first-insertion order. The hiding indexer, Add, RemoveKey
 * and ClearAll keep orderedKeys in step, but calls made through a plain Dictionary reference, or
 * to the base Remove or Clear, bypass it.
 */
using System.Collections.Generic;

internal sealed class OrderedDictionary2<T0, T1> : Dictionary<T0, T1>
{
    private List<T0> orderedKeys = new List<T0>();

    public OrderedDictionary2() { }

    public OrderedDictionary2(int capacity) : base(capacity) { }

    public new T1 this[T0 key]
    {
        get => base[key];
        set
        {
            // Only new keys are appended, so overwriting a value keeps the key's original
            // position.
            if (!base.ContainsKey(key))
            {
                orderedKeys.Add(key);
            }

            base[key] = value;
        }
    }

    public ICollection<T0> OrderedKeys()
    {
        return orderedKeys;
    }

    /// <summary>
    /// Unlike Dictionary.Add, a duplicate key overwrites the value instead of throwing.
    /// </summary>
    public void Add(T0 key, T1 value)
    {
        this[key] = value;
    }

    public void Add(KeyValuePair<T0, T1> pair)
    {
        this[pair.Key] = pair.Value;
    }

    public void ClearAll()
    {
        orderedKeys.Clear();
        Clear();
    }

    public bool RemoveKey(T0 key)
    {
        if (!Remove(key))
        {
            return false;
        }

        orderedKeys.Remove(key);
        return true;
    }

    public bool RemoveKey(KeyValuePair<T0, T1> pair)
    {
        return this.RemoveKey(pair.Key);
    }
}
