/*
 * Keeps an ordered list of names, each with an optional qualifier, joins them into one text and
 * tests the qualifiers against a context. Every mutator changes both private lists together, so
 * index i refers to the same entry in each.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class KeyedItemList : IStringList, IEnumerable<string>, IEnumerable, IEnumerable<IStringProvider>
{
    private List<string> names = new List<string>();

    private List<IStringProvider> qualifiers = new List<IStringProvider>();

    public KeyedItemList()
    {
    }

    public string GetTextValue()
    {
        if (GetLength() == 0L)
        {
            return string.Empty;
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        // A qualified entry prints its qualifier's current name rather than the name stored when
        // it was added. Entries are joined with a decoded separator.
        builder.Append(qualifiers[0] != null ? qualifiers[0].Name() : names[0]);
        for (int i = 1; i < GetLength(); i++)
        {
            builder.Append(StringDecoder2.DecodeString(1580704150));
            builder.Append(qualifiers[i] != null ? qualifiers[i].Name() : names[i]);
        }
        return builder.ToString();
    }

    public long GetLength()
    {
        return names.Count;
    }

    string IStringList.this[int index]
    {
        get
        {
            // Out-of-range indexes return null instead of throwing, and so does the qualifier
            // indexer below. That indexer also yields null for a name added without a qualifier.
            if (index < 0 || index > names.Count - 1)
            {
                return null;
            }
            return names[index];
        }
    }

    internal IStringProvider this[int index]
    {
        get
        {
            if (index < 0 || index > names.Count - 1)
            {
                return null;
            }
            return qualifiers[index];
        }
    }

    /// <summary>
    /// Removes only the first entry with that name, from both lists at once; an unknown name is
    /// ignored.
    /// </summary>
    public void Delete(string name)
    {
        int num = names.IndexOf(name);
        if (num != -1)
        {
            names.RemoveAt(num);
            qualifiers.RemoveAt(num);
        }
    }

    /// <summary>
    /// Appends the name with a null qualifier only when it is not already present; a duplicate name
    /// is ignored.
    /// </summary>
    public void Remove(string name)
    {
        if (names.IndexOf(name) == -1)
        {
            names.Add(name);
            qualifiers.Add(null);
        }
    }

    /// <summary>
    /// Unlike the name-only path, duplicates are appended here, so Delete later removes only the
    /// first matching entry.
    /// </summary>
    public void Add(IStringProvider qualifier)
    {
        qualifiers.Add(qualifier);
        names.Add(qualifier.Name());
    }

    /// <summary>
    /// A list without qualifiers counts as a match; names added alone have none. Otherwise at least
    /// one qualifier must match, and checking stops at the first hit.
    /// </summary>
    public bool AnyMatches(ValueContext context)
    {
        if (qualifiers.TrueForAll(entry => entry == null))
        {
            return true;
        }
        foreach (IStringProvider item in qualifiers)
        {
            if (item != null && item.Evaluate(context))
            {
                return true;
            }
        }
        return false;
    }

    public IEnumerator<string> GetEnumerator()
    {
        return names.GetEnumerator();
    }

    /// <summary>
    /// Enumerating as IStringProvider yields the qualifiers, nulls included, while plain
    /// enumeration yields the names.
    /// </summary>
    IEnumerator<IStringProvider> IEnumerable<IStringProvider>.GetEnumerator()
    {
        return qualifiers.GetEnumerator();
    }

    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
