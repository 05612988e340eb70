/*
 * Maps integer keys to IAnimationTimer entries in one of two modes fixed at construction. With
 * reuseIdentifiers, the first 20 registrations get sequential keys with the sign bit set, and
 * later ones use the element's own stored value. Without it, null entries take sequential keys and
 * non-null entries fill slots that Unregister has nulled. Both modes share nextId.
 */
using System;
using System.Collections.Generic;

internal sealed class HandleTable
{
    internal readonly Dictionary<int, IAnimationTimer> handles;
    private readonly bool reuseIdentifiers;
    private int nextId;

    internal HandleTable(bool reuseIdentifiers)
    {
        this.handles = new Dictionary<int, IAnimationTimer>();
        this.reuseIdentifiers = reuseIdentifiers;
    }

    internal IAnimationTimer this[int index]
    {
        get
        {
            return this.handles[index];
        }
    }

    internal void Register(IAnimationTimer element)
    {
        int key;
        if (this.reuseIdentifiers)
        {
            if (this.handles.Count <= 19)
            {
                int i;
                this.nextId = (i = this.nextId) + 1;
                key = i;
                // The sign bit marks keys handed out here; e.g. nextId 3 gives key 0x80000003,
                // which is negative and which Unregister never removes.
                key |= int.MinValue;
                element.SetElapsed(key);
            }
            else
            {
                // Past 20 entries the element's own value is the key, so a repeated value
                // overwrites the earlier entry.
                key = element.GetElapsed();
            }
        }
        else if (element == null)
        {
            int i;
            this.nextId = (i = this.nextId) + 1;
            key = i;
        }
        else
        {
            // Reuses a slot freed by Unregister; if no slot is null, FindFreeKey throws instead of
            // adding a new key.
            key = this.FindFreeKey();
        }
        this.handles[key] = element;
    }

    internal void Unregister(int key)
    {
        if (this.reuseIdentifiers)
        {
            if ((key & int.MinValue) == int.MinValue)
                return;
            this.handles.Remove(key);
        }
        else
        {
            // The key stays with a null value, so Count does not shrink and FindFreeKey can give
            // the slot out again.
            this.handles[key] = null;
        }
    }

    private int FindFreeKey()
    {
        for (int i = 0; i < this.handles.Count; ++i)
        {
            // Keys are expected to run 0..Count-1 without gaps, and a missing key in that range
            // throws.
            if (!this.handles.ContainsKey(i))
                throw new InvalidOperationException("Key order was not keep.");
            if (this.handles[i] == null)
                return i;
        }
        throw new InvalidOperationException("Key order can't find.");
    }
}
