/*
 * Holds items in an inner list, gives back each new item's position when it is added, and finds
 * items by name with a linear scan.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class NamedFieldCollection : Aspose.Diagram.Collection<gp>
{
    public NamedFieldCollection()
    {
    }

    /// <summary>
    /// Appends to the end, so the returned index is the count minus one: the first item added to an
    /// empty collection gets 0.
    /// </summary>
    public int AddItem(gp value)
    {
        InnerList.Add(value);
        Int32 index = InnerList.Count - 1;
        return index;
    }

    public void RemoveItem(gp value)
    {
        InnerList.Remove(value);
    }

    [IndexerName("NamedItem")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public gp this[string name]
    {
        get
        {
            // A null or empty name never matches. Otherwise the first item whose name equals it
            // wins, and items with no name are skipped.
            if (name == null || name.Length == 0)
                return null;
            foreach (gp item in InnerList)
            {
                if (item.zuw() != null && item.zuw().Equals(name))
                {
                    return item;
                }
            }
            return null;
        }
    }
}
