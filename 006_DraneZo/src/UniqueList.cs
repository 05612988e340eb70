/*
 * Keeps an ordered list of items without duplicates, using the List's default equality for every
 * membership check. Items are added only when absent, either at the end or at the front, and the
 * constructor keeps the first occurrence of each item in source order. Enumeration goes straight
 * to the underlying list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal class UniqueList<T0> : IUniqueCollection<T0>, IEnumerable<T0>, IEnumerable
{
    internal readonly List<T0> items = new List<T0>();

    public UniqueList()
    {
    }

    public UniqueList(IEnumerable<T0> a)
    {
        foreach (T0 item in a)
        {
            if (items.Contains(item))
            {
                continue;
            }

            items.Add(item);
        }
    }

    internal T0 this[int a]
    {
        get
        {
            return items[a];
        }
        // The setter ignores the index and appends the value only if it is absent, so it never
        // overwrites a slot.
        set
        {
            AddIfAbsent(value);
        }
    }

    public void AddIfAbsent(T0 a)
    {
        if (!items.Contains(a))
        {
            items.Add(a);
        }
    }

    public void AddFirstIfAbsent(T0 a)
    {
        if (!items.Contains(a))
        {
            items.Insert(0, a);
        }
    }

    public void Clear()
    {
        items.Clear();
    }

    public bool Contains(T0 a)
    {
        return items.Contains(a);
    }

    internal int GetCount()
    {
        return items.Count;
    }

    public bool Remove(T0 a)
    {
        return items.Remove(a);
    }

    /// <summary>
    /// Returns false only when neither item is present. The first a becomes b, then later copies of
    /// b are removed, keeping the earliest: [x, a, y, b] replacing a with b gives [x, b, y].
    /// </summary>
    public bool ReplaceItem(T0 a, T0 b)
    {
        if (!items.Contains(a) && !items.Contains(b))
        {
            return false;
        }

        int num = items.IndexOf(a);
        if (num != -1)
        {
            items[num] = b;
        }

        num = items.IndexOf(b);
        int num2 = num + 1;
        while (true)
        {
            num2 = items.IndexOf(b, num2);
            if (num2 == -1 || num2 == items.Count)
            {
                break;
            }

            if (num2 != num)
            {
                items.RemoveAt(num2);
            }
        }

        return true;
    }

    public IEnumerator<T0> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private string GetDisplayText()
    {
        return string.Format(StringDecoder2.GetString(1580451643) + items.Count, Array.Empty<object>());
    }
}
