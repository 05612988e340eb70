/*
 * Dictionary that maps each int key to itself, so it serves as a set of ints with a lock flag
 * stored beside it. AddKey throws on a duplicate key through Dictionary.Add, and RemoveKey ignores
 * a missing key.
 */
using System.Collections.Generic;

internal sealed partial class IntIndexDictionary : Dictionary<int, int>
{
    public void AddKey(int key)
    {
        Add(key, key);
    }

    public void RemoveKey(int key)
    {
        Remove(key);
    }

    public bool HasKey(int key)
    {
        return ContainsKey(key);
    }

    public int GetKeyCount()
    {
        return Keys.Count;
    }

    public bool GetIsLocked()
    {
        return isLocked;
    }

    internal void Unlock()
    {
        isLocked = false;
    }

    internal void Lock()
    {
        isLocked = true;
    }
}
