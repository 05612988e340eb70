/*
 * Holds an ordered list of IXmpMetadataField items on an XmpNode base. Add, Remove and RemoveAt
 * each hold the monitor from GetSyncRoot around their change, and Add keeps only items that CanAdd
 * accepts. Count, the indexer, the array copy and enumeration read the list directly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Threading;

internal abstract class ItemCollection10 : XmpNode, IItemList4, IEnumerable<IXmpMetadataField>, IEnumerable
{
    private readonly List<IXmpMetadataField> items = new List<IXmpMetadataField>();

    public int Count()
    {
        return items.Count;
    }

    /// <summary>
    /// Returns a new array, so later adds or removes do not change what the caller holds.
    /// </summary>
    public IXmpMetadataField[] __n2c66e8b30d78adec01efcb4d()
    {
        return items.ToArray();
    }

    public IXmpMetadataField this[int index] => items[index];

    protected ItemCollection10(DraneZo.XmpField field, INamespaceResolver2 resolver, bool flag = false) : base(field, resolver, flag)
    {
    }

    protected ItemCollection10(INamespaceResolver2 resolver, bool flag = false) : base(resolver, flag)
    {
    }

    protected ItemCollection10(XmlNode node, INamespaceResolver2 resolver, bool flag = false) : base(node, resolver, flag)
    {
    }

    public void Add(IXmpMetadataField item)
    {
        object obj = GetSyncRoot();
        // lockTaken lets the finally block exit the monitor only if Enter actually acquired it.
        bool lockTaken = false;
        try
        {
            Monitor.Enter(obj, ref lockTaken);
            // Items that CanAdd rejects, which by default means null, are dropped silently with no
            // error.
            if (CanAdd(item))
            {
                items.Add(item);
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(obj);
            }
        }
    }

    public void Remove(IXmpMetadataField item)
    {
        object obj = GetSyncRoot();
        bool lockTaken = false;
        try
        {
            Monitor.Enter(obj, ref lockTaken);
            items.Remove(item);
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(obj);
            }
        }
    }

    public void RemoveAt(int index)
    {
        object obj = GetSyncRoot();
        bool lockTaken = false;
        try
        {
            Monitor.Enter(obj, ref lockTaken);
            // An index out of range throws from List.RemoveAt, and the finally block still
            // releases the lock.
            items.RemoveAt(index);
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(obj);
            }
        }
    }

    /// <summary>
    /// Subclasses can override this to filter further; the base version rejects only null.
    /// </summary>
    protected virtual bool CanAdd(IXmpMetadataField item)
    {
        if (item == null)
        {
            return false;
        }
        return true;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return items.GetEnumerator();
    }

    public IEnumerator<IXmpMetadataField> GetEnumerator()
    {
        return items.GetEnumerator();
    }
}
