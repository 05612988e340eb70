/*
 * Collection of IndexSet items tied to one ParentContext. Adding an item first points its source
 * at that parent, and lookups match on each item's first index.
 */
using System.Diagnostics;

internal sealed class StyleCollection : Aspose.Diagram.Collection<IndexSet>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ParentContext parent;

    internal StyleCollection(ParentContext parent)
    {
        this.parent = parent;
    }

    /// <summary>
    /// Returns the position of the appended item, which is always the last index after the add.
    /// </summary>
    public int AddItem(IndexSet item)
    {
        item.Source().SetParent(parent);
        InnerList.Add(item);
        int index = InnerList.Count - 1;
        return index;
    }

    /// <summary>
    /// Removes only the first occurrence of the item; an item that is not in the list is ignored.
    /// </summary>
    public void RemoveItem(IndexSet item)
    {
        InnerList.Remove(item);
    }

    /// <summary>
    /// Linear search that returns the first item whose FirstIndex equals key, or null. Duplicate
    /// keys shadow later items.
    /// </summary>
    public IndexSet FindByKey(int key)
    {
        foreach (IndexSet item in InnerList)
        {
            if (item.FirstIndex() == key)
            {
                return item;
            }
        }
        return null;
    }
}
