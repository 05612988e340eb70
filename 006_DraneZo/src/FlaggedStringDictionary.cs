/*
 * A string dictionary in which each key added through AddKey maps to itself. It also keeps a lock
 * flag that callers can set and read.
 */
using System.Collections.Generic;

internal sealed class FlaggedStringDictionary : Dictionary<string, string>
{
    private bool locked;

    public void AddKey(string key)
    {
        // Dictionary.Add throws on a duplicate key.
        Add(key, key);
    }

    public bool HasKey(string key) => ContainsKey(key);

    public int GetKeyCount() => Keys.Count;

    public bool IsLocked() => locked;

    internal void Unlock()
    {
        locked = false;
    }

    internal void Lock()
    {
        locked = true;
    }
}
