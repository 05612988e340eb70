/*
 * Stores named nxm values in a list and finds them by name through a linear scan that compares
 * names after ToUpper. AddValue always appends, even if the name is already present, while the
 * indexer setter replaces the value of the first matching entry or appends when none matches.
 * Lookups, ContainsKey and Remove all act on the first entry whose name matches. Through the
 * non-generic ICollection members it enumerates and copies the inner NamedValue entries, not the
 * bare values.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class NamedValueCollection : global::System.Collections.ICollection
{
    /// <summary>
    /// Keeps insertion order and may hold several entries with the same name.
    /// </summary>
    private List<NamedValue> entries = new List<NamedValue>();

    public NamedValueCollection()
    {
    }

    public void AddValue(string name, nxm value)
    {
        AddEntry(new NamedValue(name, value));
    }

    public void Remove(string name)
    {
        NamedValue value = FindEntry(name);
        if (value != null)
        {
            // List.Remove uses Equals, which compares names only, so it removes the first entry
            // with this name, the same one FindEntry returned.
            entries.Remove(value);
        }
    }

    public bool ContainsKey(string name)
    {
        return FindEntry(name) != null;
    }

    private void AddEntry(NamedValue entry)
    {
        entries.Add(entry);
    }

    private void SetValue(string name, nxm value)
    {
        NamedValue entry = FindEntry(name);
        if (entry != null)
        {
            entry.SetValue(value);
        }
        else
        {
            AddValue(name, value);
        }
    }

    private NamedValue FindEntry(string name)
    {
        NamedValue found = null;
        foreach (NamedValue item in entries)
        {
            if (item.MatchesName(name))
            {
                found = item;
                break;
            }
        }
        return found;
    }

    public nxm this[string name]
    {
        get
        {
            // When no entry matches, FindEntry returns null and this getter throws
            // NullReferenceException.
            return FindEntry(name).GetValue();
        }
        set
        {
            SetValue(name, value);
        }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return entries.GetEnumerator();
    }

    void System.Collections.ICollection.CopyTo(global::System.Array array, int index)
    {
        ((System.Collections.ICollection)entries).CopyTo(array, index);
    }

    public int Count
    {
        get
        {
            return entries.Count;
        }
    }

    object System.Collections.ICollection.SyncRoot
    {
        get
        {
            return ((System.Collections.ICollection)entries).SyncRoot;
        }
    }

    bool System.Collections.ICollection.IsSynchronized
    {
        get
        {
            return ((System.Collections.ICollection)entries).IsSynchronized;
        }
    }

    private sealed class NamedValue
    {
        private nxm value;

        private readonly string name;

        /// <summary>
        /// Hash code cache.
        /// </summary>
        private int hashCode = -1;

        public NamedValue(string name, nxm value)
        {
            SetValue(value);
            // The name is readonly, so the cached hash stays valid; the value can change freely
            // because it plays no part in hashing or equality.
            this.name = name;
        }

        /// <summary>
        /// Gets name.
        /// </summary>
        public string GetName()
        {
            return name;
        }

        /// <summary>
        /// Gets value.
        /// </summary>
        public nxm GetValue()
        {
            return value;
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="newValue">New value.</param>
        public void SetValue(nxm newValue)
        {
            value = newValue;
        }

        /// <summary>
        /// Check item to be entry of a specified name.
        /// </summary>
        /// <param name="otherName">Name to match.</param>
        /// <returns>Value indicating whether item name matches.</returns>
        public bool MatchesName(string otherName)
        {
            // This compares the upper-cased names. ToUpper follows the current culture, and a
            // null name throws.
            string upperName = otherName.ToUpper();
            // Comparing the cached hashes first lets most mismatches return before this entry's
            // name is upper-cased.
            return GetHashCode() == upperName.GetHashCode() && GetName().ToUpper() == upperName;
        }

        public override bool Equals(object obj)
        {
            NamedValue other = obj as NamedValue;
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality looks only at the upper-cased name; the values are ignored.
            return GetHashCode() == other.GetHashCode() && GetName().ToUpper() == other.GetName().ToUpper();
        }

        /// <summary>
        /// -1 marks "not yet computed"; a name whose hash really is -1 is simply recomputed on each
        /// call, with the same result.
        /// </summary>
        public override int GetHashCode()
        {
            if (hashCode == -1)
            {
                hashCode = GetName().ToUpper().GetHashCode();
            }
            return hashCode;
        }
    }
}
